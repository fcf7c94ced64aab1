/*
 * Edits one step of a multi-step drive profile through parameter boxes and two graphs: each
 * instance is built for a 1-based step number, shifts its designer parameter numbers by ten per
 * step, and binds in OnLoad to that step's StepInfo held by the owning PF700VC_ProfileWizard. Most
 * boxes write drive parameters directly. The value field is converted between plain text, combo
 * and radio controls and its value parameter, with a reentrancy flag so the two directions don't
 * trigger each other. StepInfo events drive the error icons and graph redraws, and graph drags
 * write back into StepInfo. Two dragability tables decide which graph segment each box highlights
 * and which axes may be dragged. OnLoad must run before the handlers, since it fills m_StepInfo,
 * m_ProfileWizard and the title arrays they read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;
using StartupWizardControls;

namespace PF700VCProfileWizard.PF700VC_StepPage
{
    public class PF700VC_Step_Page : WizardPage
    {
        #region Private Members

        /// <summary>
        /// Floating description window toggled by ShowStepTypeDetailButton_Click; its text is
        /// replaced on every StepTypeComboBox draw, and it is hidden whenever the page is unshown
        /// or loses focus.
        /// </summary>
        private DescriptionForm m_StepTypeDescription = new DescriptionForm();

        /// <summary>
        /// 1-based step number from the constructor; it offsets parameter numbers by ten per step
        /// and selects Steps[m_nStep - 1]. The parameterless constructor leaves it at 0.
        /// </summary>
        private int m_nStep;
        private PF700VC_ProfileWizard m_ProfileWizard;
        /// <summary>
        /// This page's step, assigned in OnLoad; nearly every method reads StepType or Value from
        /// it, so none of them may run before OnLoad has set it.
        /// </summary>
        private StepInfo m_StepInfo;
        /// <summary>
        /// Indexed by the step type's integer value in StepTypeComboBox_DrawItem, so both arrays
        /// need one entry per step type value, in value order.
        /// </summary>
        private string[] m_StepTypeTitles;
        private string[] m_StepTypeMainTexts;
        /// <summary>
        /// Set by a mouse-down on either graph; while set, ControlFocusEnter also processes focus
        /// entering the graphs TabControl, and any processed focus event clears it again.
        /// </summary>
        private bool m_bIgnoreTabFocus;
        /// <summary>
        /// Indexed [step type, graph segment - 1, axis], where axis 0 is the time (x) axis and 1
        /// the height (y) axis. Only segments 1 to 4 have entries, since segments 0 and 5 stand for
        /// the previous and next steps. UpdateGraphSelectionInfo uses it to choose the segment an
        /// input box highlights and whether that segment may be dragged; a step type value with no
        /// row falls outside its range check and selects nothing.
        /// </summary>
        private static readonly bool[,,] m_VelGraphDragable = 
        {
            // true = allow dragging the x-axis for this step
            // true = allow dragging the y-axis for this step
            // two step types don't use this page, used for default
            //          x    y
            { { false, false }, { false, false }, { true, false }, { true, false } }, //Vel_End
            { { true, false }, { true, true }, { true, false }, { true, false } }, // Vel_Time
            { { true, false }, { true, true }, { false, false }, { false, false } }, //Vel_TimeBlend -- ramp up/down/dwell/possition too
            { { true, false }, { false, true }, { false, false }, { true, false } }, // Vel_DigInput
            { { true, false }, { false, true }, { true, false }, { true, false } }, //Pos_EncoderIncr
            { { true, false }, { false, true }, { false, false }, { false, false } }, // Vel_EncoderIncrBlend
            { { true, false }, { false, true }, { true, false }, { true, false } }, // Pos_EncoderAbs
            { { false, false }, { false, false }, { false, false }, { true, false } }, // Pos_EndHoldPos
            { { true, false }, { false, true }, { false, false }, { false, false } } //Vel_ParamLevel
        };
        
        /// <summary>
        /// Same layout as m_VelGraphDragable, for the position graph; all-false rows leave the
        /// position graph inert for step types whose position tab is removed.
        /// </summary>
        private static readonly bool[,,] m_PosGraphDragable = 
        {
            // true = allow dragging the x-axis for this step
            // true = allow dragging the y-axis for this step
            // two step types don't use this page, used for default
            //          x    y
            { { false, false }, { false, false }, { false, false }, { false, false } }, //Vel_End
            { { false, false }, { false, false }, { false, false }, { false, false } }, // Vel_Time
            { { false, false }, { false, false }, { false, false }, { false, false } }, //Vel_TimeBlend -- ramp up/down/dwell/possition too
            { { false, false }, { false, false }, { false, false }, { false, false } }, // Vel_DigInput
            { { true, false }, { false, false }, { true, true }, { true, true } }, //Pos_EncoderIncr
            { { true, false }, { false, true }, { false, false }, { false, false } }, // Vel_EncoderIncrBlend
            { { true, false }, { false, false }, { true, true }, { true, true } }, // Pos_EncoderAbs
            { { false, false }, { false, false }, { false, false }, { true, false } }, // Pos_EndHoldPos
            { { false, false }, { false, false }, { false, false }, { false, false } } //Vel_ParamLevel
        };

        /// <summary>
        /// Caption for ValueLabel, indexed by (int)stepType in UpdateValueEnabledEtc; several step
        /// types share a caption.
        /// </summary>
        private static string[] m_strValueLabel = 
        {
            My.Resources.PF700VC_Step_Page2.P724_Value,
            My.Resources.PF700VC_Step_Page2.P724_Time,
            My.Resources.PF700VC_Step_Page2.P724_Time,
            My.Resources.PF700VC_Step_Page2.P724_InputNum,
            My.Resources.PF700VC_Step_Page2.P724_Position,
            My.Resources.PF700VC_Step_Page2.P724_Position,
            My.Resources.PF700VC_Step_Page2.P724_Position,
            My.Resources.PF700VC_Step_Page2.P724_Value,
            My.Resources.PF700VC_Step_Page2.P724_ParamNum
        };

        /// <summary>
        /// Units text shown beside the value, indexed like m_strValueLabel; an empty entry leaves
        /// the units label blank.
        /// </summary>
        private static string[] m_strValueUnitsLabel = 
        {
            "",
            My.Resources.PF700VC_Step_Page2.P724_Sec,
            My.Resources.PF700VC_Step_Page2.P724_Sec,
            "",
            My.Resources.PF700VC_Step_Page2.Units,
            My.Resources.PF700VC_Step_Page2.Units,
            My.Resources.PF700VC_Step_Page2.Units,
            "",
            ""
        };

        #endregion

        #region Constructors and Initialization

        /// <summary>
        /// constructor
        /// </summary>
        public PF700VC_Step_Page()
        {
            // Without a step number the parameter controls keep the designer's numbers and m_nStep
            // stays 0.
            InitializeComponent();
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="nStep">step number, starting at 1</param>
        public PF700VC_Step_Page(int nStep)
        {
            // Stored first because the offsets below and OnLoad both read it.
            m_nStep = nStep;

            InitializeComponent();

            // Each step owns a block of ten parameter numbers. The designer values belong to step
            // 1, so step 3 adds 20: StepTypeComboBox becomes 740 and StepSpeedTextBox 741. All
            // eight parameter controls must be shifted together, or some would edit another step's
            // parameters.
            StepTypeComboBox.ParameterNumber += 10 * (m_nStep - 1);
            StepSpeedTextBox.ParameterNumber += 10 * (m_nStep - 1);
            AccelTimeTextBox.ParameterNumber += 10 * (m_nStep - 1);
            DecelTimeTextBox.ParameterNumber += 10 * (m_nStep - 1);
            ValueParamTextBox.ParameterNumber += 10 * (m_nStep - 1);
            DwellTextBox.ParameterNumber += 10 * (m_nStep - 1);
            NumTimesRepeatTextBox.ParameterNumber += 10 * (m_nStep - 1);
            NextStepTextBox.ParameterNumber += 10 * (m_nStep - 1);

            // The formatted step number serves both as the navigation tree text and as the page
            // title.
            string stringStepNum = string.Format(My.Resources.PF700VC_Step_Page2.StepNum, m_nStep);

            this.TreeItemText = stringStepNum;
            TitleLabel.Text = stringStepNum;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Graph titles are set before the DesignMode check so the designer still shows
            // labelled segments.
            base.OnLoad(e);

            // Six graph segments: 0 previous step, 1 ramp up, 2 hold to next, 3 ramp down, 4
            // dwell, 5 next step. The step-change handlers and both dragability tables rely on
            // this numbering.
            VelocityGraphControl.NumberOfSteps = 6;
            VelocityGraphControl.SetStepTitle(0, My.Resources.PF700VC_Step_Page2.VelocityGraph_Prev);
            VelocityGraphControl.SetStepTitle(1, My.Resources.PF700VC_Step_Page2.VelocityGraph_RampUp);
            VelocityGraphControl.SetStepTitle(2, My.Resources.PF700VC_Step_Page2.VelocityGraph_HoldToNext);
            VelocityGraphControl.SetStepTitle(3, My.Resources.PF700VC_Step_Page2.VelocityGraph_RampDown);
            VelocityGraphControl.SetStepTitle(4, My.Resources.PF700VC_Step_Page2.VelocityGraph_Dwell);
            VelocityGraphControl.SetStepTitle(5, My.Resources.PF700VC_Step_Page2.VelocityGraph_Next);

            // The position graph uses the same six segments and titles, so a segment number means
            // the same thing on both graphs.
            PositionGraphControl.NumberOfSteps = 6;
            PositionGraphControl.SetStepTitle(0, My.Resources.PF700VC_Step_Page2.VelocityGraph_Prev);
            PositionGraphControl.SetStepTitle(1, My.Resources.PF700VC_Step_Page2.VelocityGraph_RampUp);
            PositionGraphControl.SetStepTitle(2, My.Resources.PF700VC_Step_Page2.VelocityGraph_HoldToNext);
            PositionGraphControl.SetStepTitle(3, My.Resources.PF700VC_Step_Page2.VelocityGraph_RampDown);
            PositionGraphControl.SetStepTitle(4, My.Resources.PF700VC_Step_Page2.VelocityGraph_Dwell);
            PositionGraphControl.SetStepTitle(5, My.Resources.PF700VC_Step_Page2.VelocityGraph_Next);

            // Everything below needs the running wizard and its step data, which the designer
            // doesn't provide.
            if (DesignMode)
                return;

            // Requires the owning wizard to be a PF700VC_ProfileWizard; with any other wizard the
            // as-cast gives null and the next line throws. Steps is zero-based while m_nStep
            // starts at 1, so step 1 reads Steps[0].
            m_ProfileWizard = Wizard as PF700VC_ProfileWizard;
            m_StepInfo = m_ProfileWizard.StepsInformation.Steps[m_nStep - 1];

            // Entry order must follow the step type values, because StepTypeComboBox_DrawItem
            // indexes this array with the item's enum value.
            m_StepTypeMainTexts = new string[]
            {
                My.Resources.PF700VC_Step_Page2.StepType_VelEnd_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_VelTime_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_VelTimeBlend_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_VelDigIn_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_PosEncIncr_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_VelEncIncBlend_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_PosEncAbs_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_PosEndHold_MainText,
                My.Resources.PF700VC_Step_Page2.StepType_VelParam_MainText
            };

            // Each title puts the step type name into a velocity or a position prefix format;
            // three types use the position prefix.
            m_StepTypeTitles = new string[]
            {
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelEnd_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelTime_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelTimeBlend_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelDigIn_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Pos_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_PosEncIncr_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelEncIncBlend_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Pos_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_PosEncAbs_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Pos_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_PosEndHold_Title),
                string.Format(My.Resources.PF700VC_Step_Page2.StepType_Vel_Pre,
                              My.Resources.PF700VC_Step_Page2.StepType_VelParam_Title)
            };

            // create the tool tips
            Wizard.WizardToolTip.SetToolTip(ValueComboBox, string.Format(My.Resources.PF700VC_Step_Page2.Value_CB_ToolTip, ValueParamTextBox.ParameterNumber, Environment.NewLine));
            // ValueTextBox shows the value in place of ValueParamTextBox, so it starts with that
            // control's tool tip; UpdateValueEnabledEtc may replace it later.
            Wizard.WizardToolTip.SetToolTip(ValueTextBox, Wizard.WizardToolTip.GetToolTip(ValueParamTextBox));
            // The two arrays are parallel: label i gets the parameter tip of control i. On step 2,
            // for example, StepSpeedLabel shows "[P731 - " followed by the cached parameter's name
            // and "]".
            IParameterControl[] ControlsWithParameters = {StepTypeComboBox, StepSpeedTextBox, AccelTimeTextBox, DecelTimeTextBox,
                                    ValueParamTextBox, DwellTextBox, NumTimesRepeatTextBox, NextStepTextBox};
            Label[] LabelWithControls = {StepTypeLabel, StepSpeedLabel, AccelTimeLabel, DecelTimeLabel,
                                    ValueLabel, DwellLabel, NumTimesRepeatLabel, NextStepLabel};
            for (int i = 0; i < ControlsWithParameters.Length; i++)
            {
                // Only the first parameter ID each control reports is used for the tip.
                int nParam = ControlsWithParameters[i].GetUsedParameterIDs()[0].Number;
                Wizard.WizardToolTip.SetToolTip(LabelWithControls[i], "[P" + nParam + " - "
                    + Wizard.GetCachedParameter(0, nParam).pi.strName + "]");
            }

            // connect the error icons
            m_StepInfo.ErrorIconUpdateEvent += new EventHandler<ErrorIconUpdateEventArgs>(m_CurrentStep_ErrorIconUpdateEvent);

            // connect step type change
            Wizard.GetCachedParameter(StepTypeComboBox.PortNumber, StepTypeComboBox.ParameterNumber).ParameterValueChangeEvent += new ParameterValueEventHandler(StepTypeValueChangeEvent);

            // connect value change
            Wizard.GetCachedParameter(ValueParamTextBox.PortNumber, ValueParamTextBox.ParameterNumber).ParameterValueChangeEvent += new ParameterValueEventHandler(Value_ValueChangeEvent);

            // init (order is important -- first type of step, then value in value update)
            StepTypeValueChangeEvent(null, new ParameterValueEventArgs("", (int)m_StepInfo.StepType, 0, 0));
            // Called again after the step type handler so that, with enable states and bounds now
            // set, the visible controls are filled from m_StepInfo.Value.
            UpdateValue_ValueToVisible();
            // Draws the velocity, position and shared steps graphs once; later redraws come from
            // StepGraphPointsUpdated.
            UpdateGraphs();

            // connect graphs update
            m_StepInfo.StepGraphPointsUpdated += new EventHandler(m_CurrentStep_StepGraphPointsUpdated);

            // connect the allowance of position steps changing
            m_ProfileWizard.StepsInformation.PositioningAllowed_Change += new EventHandler(PositioningAllowed_Changed);

            // init the error icons by saying they just updated
            m_CurrentStep_ErrorIconUpdateEvent(null, new ErrorIconUpdateEventArgs(m_StepInfo.ErrorStrings));


            // Keeps the floating description attached below its button when the wizard window
            // moves.
            Wizard.Move += new EventHandler(Wizard_Move);

            // Applied last so the step type list matches the current positioning permission before
            // the user sees it.
            PositioningAllowed_Changed(null, null);

        }
        #endregion

        /// <summary>
        /// Routes each key in the error dictionary to the control it concerns. Error keys set that
        /// control's AuxiliaryError. Info keys go to the wizard's info provider, but an info icon
        /// is only placed when the control has no error icon, or when the info text is empty (which
        /// clears it). Otherwise the info is cleared so the error icon shows alone. Keys missing
        /// from the dictionary leave their control unchanged.
        /// </summary>
        void m_CurrentStep_ErrorIconUpdateEvent(object sender, ErrorIconUpdateEventArgs e)
        {
            // The value error is handled apart from the switch because it must be mirrored onto
            // whichever of ValueTextBox and ValueComboBox is shown.
            UpdateValue_VisibleError();

            foreach (StepInfo.ErrorIconUpdateKey errortype in e.Errors.Keys)
            {
                switch (errortype)
                {
                    case StepInfo.ErrorIconUpdateKey.StepTypeError:
                        StepTypeComboBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.VelocityError:
                        StepSpeedTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.AccelTimeError:
                        AccelTimeTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.DecelTimeError:
                        DecelTimeTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.DwellError:
                        DwellTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.BatchError:
                        NumTimesRepeatTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.NextStepError:
                        NextStepTextBox.AuxiliaryError = e.Errors[errortype];
                        break;
                    case StepInfo.ErrorIconUpdateKey.StepTypeInfo:
                        // Example: if StepTypeComboBox already shows an error and the info text is
                        // non-empty, the info is set to empty; a later update with the error gone
                        // places the info icon.
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(StepTypeComboBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(StepTypeComboBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(StepTypeComboBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.VelocityInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(StepSpeedTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(StepSpeedTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(StepSpeedTextBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.AccelTimeInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(AccelTimeTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(AccelTimeTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(AccelTimeTextBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.DecelTimeInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(DecelTimeTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(DecelTimeTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(DecelTimeTextBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.ValueInfo:
                        // The error check looks only at ValueTextBox, but both value controls
                        // receive the same info because only one of them is visible at a time.
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(ValueTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                        {
                            Wizard.WizardInfoProvider.SetError(ValueComboBox, e.Errors[errortype]);
                            Wizard.WizardInfoProvider.SetError(ValueTextBox, e.Errors[errortype]);
                        }
                        else
                        {
                            Wizard.WizardInfoProvider.SetError(ValueComboBox, "");
                            Wizard.WizardInfoProvider.SetError(ValueTextBox, "");
                        }
                        break;
                    case StepInfo.ErrorIconUpdateKey.DwellInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(DwellTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(DwellTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(DwellTextBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.BatchInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(NumTimesRepeatTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(NumTimesRepeatTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(NumTimesRepeatTextBox, "");
                        break;
                    case StepInfo.ErrorIconUpdateKey.NextStepInfo:
                        if (String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(NextStepTextBox))
                            || String.IsNullOrEmpty(e.Errors[errortype]))
                            Wizard.WizardInfoProvider.SetError(NextStepTextBox, e.Errors[errortype]);
                        else
                            Wizard.WizardInfoProvider.SetError(NextStepTextBox, "");
                        break;
                }
            }
        }

        /// <summary>
        /// One StepsGraph instance belongs to the wizard. Each step page moves it into its own
        /// Steps tab when shown and makes this step's execution index the current column.
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            m_ProfileWizard.StepsGraph.Parent = StepsTabPage; // move graph over
            m_ProfileWizard.StepsGraph.CurrentStep = m_ProfileWizard.StepsInformation.GetExecutionIndex(m_StepInfo);

            // Focus starts on the step type, whose Enter event also resets graph selection through
            // ControlFocusEnter.
            StepTypeComboBox.Focus();
        }

        public override bool IsPageLegal()
        {
            // The non-short-circuit & evaluates both checks; the page is illegal if the base check
            // fails or any control on this page carries an error icon.
            return base.IsPageLegal() & !Wizard.WizardErrorProvider.DoesPageHaveError(this);
        }

        /// <summary>
        /// Speed units and speed bounds come from wizard-wide settings (SpeedUnits, MaxSpeed,
        /// ReverseSpeedLimit), so they are recomputed on every refresh.
        /// </summary>
        public override void RefreshPageParameters()
        {
            // update the units of speed/velocity
            base.RefreshPageParameters();

            UpdateStepSpeedUnits();
            UpdateStepSpeedMinMax();
        }

        #region Step Type

        /// <summary>
        /// Runs when this step's step-type parameter changes, and once from OnLoad with a synthetic
        /// event. It reads the type from m_StepInfo rather than from e, so the OnLoad call's
        /// arguments only serve as a trigger.
        /// </summary>
        void StepTypeValueChangeEvent(object sender, ParameterValueEventArgs e)
        {
            // Setting Parent puts the position tab back into the tab control for types that use
            // positioning; for the others it is removed, and UpdatePositionGraph does not fill it
            // for them.
            if (m_StepInfo.PositioningUsed)
                PositionTabPage.Parent = GraphsTabControl;
            else
            {
                if (GraphsTabControl.Controls.Contains(PositionTabPage))
                    GraphsTabControl.Controls.Remove(PositionTabPage);
            }

            // Each Update* call enables its box from AllStepsInformation.IsParameterUsed for the
            // new type and then calls IsValid so the box's error state matches its new enable
            // state and bounds.
            UpdateNumTimesRepeatEnabled();

            UpdateNextStepEnabled();

            UpdateAccelTimeEnabled();

            UpdateDecelTimeEnabled();

            UpdateStepSpeedEnabled();

            UpdateValueEnabledEtc();

            UpdateDwellEnabled_Name();

            // make steps time independent
            StepTypeEnums stepType = m_StepInfo.StepType;
            // For these two types only segment 2, the hold-to-next segment, is flagged time
            // independent on the velocity graph.
            if (stepType == StepTypeEnums.Vel_DigInput ||
                stepType == StepTypeEnums.Vel_ParamLevel)
            {
                VelocityGraphControl.SetStepTimeIndependant(0, false);
                VelocityGraphControl.SetStepTimeIndependant(1, false);
                VelocityGraphControl.SetStepTimeIndependant(2, true);
                VelocityGraphControl.SetStepTimeIndependant(3, false);
                VelocityGraphControl.SetStepTimeIndependant(4, false);
                VelocityGraphControl.SetStepTimeIndependant(5, false);
            }
            else
            {
                // Every other type clears all six flags so none carries over from the previously
                // selected type.
                for (int i = 0; i <= 5; i++)
                    VelocityGraphControl.SetStepTimeIndependant(i, false);
            }
        }
        /// <summary>
        /// Wizard page index of step 1; step n is on page Step1Page + n - 1, so step 4 is page 5.
        /// </summary>
        public const int Step1Page = 2;

        /// <summary>
        /// When positioning is allowed the full parameter list is reloaded. Otherwise the four
        /// encoder and position types are removed from the current list, so they cannot be chosen.
        /// </summary>
        void PositioningAllowed_Changed(object sender, EventArgs e)
        {
            if (m_ProfileWizard.StepsInformation.PositioningAllowed)
            {
                StepTypeComboBox.LoadParameterComboBox();
            }
            else
            {
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Pos_EncoderAbs);
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Pos_EncoderIncr);
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Pos_EndHoldPos);
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Vel_EncoderIncrBlend);
            }
            IsPageLegal();
        }

        /// <summary>
        /// Owner draw for the step type list. Besides the item text, it updates the title label and
        /// the description window: while an item is highlighted in the open list they show that
        /// item's texts, otherwise the texts for the value in the cached parameter. Hovering
        /// therefore previews a type without changing the parameter.
        /// </summary>
        private void StepTypeComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background
            e.DrawBackground();

            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                // Index -1 is the closed box's own area, drawn from the cached parameter's display
                // value.
                if (e.Index >= 0)
                {
                    e.Graphics.DrawString(((ComboBox)sender).Items[e.Index].ToString(), e.Font, textBrush, e.Bounds.Location);
                }
                else
                {
                    e.Graphics.DrawString(Wizard.GetCachedParameter(StepTypeComboBox.PortNumber, StepTypeComboBox.ParameterNumber).Value, e.Font, textBrush, e.Bounds.Location);
                }
            }

            // draw focus rectangle if selected
            e.DrawFocusRectangle();

            int selectedEnumInt = 0;
            if ((e.State & (DrawItemState.HotLight | DrawItemState.Selected)) != 0 && e.Index >= 0)
            {
                // Items are EnumeratedParameterItem, and their EnumValue, not their list position,
                // indexes the title arrays, so lookups stay right after RemoveEnum has taken items
                // out.
                selectedEnumInt = (((ComboBox)sender).Items[e.Index] as EnumeratedParameterItem).EnumValue;
            }
            else
            {
                selectedEnumInt = Wizard.GetCachedParameter(StepTypeComboBox.PortNumber, StepTypeComboBox.ParameterNumber).InternalValue;
            }

            // Both arrays have nine entries, so an enum value outside 0 to 8 would throw
            // IndexOutOfRangeException here.
            StepTypeTitleLabel.Text = m_StepTypeTitles[selectedEnumInt];
            m_StepTypeDescription.Text = m_StepTypeMainTexts[selectedEnumInt];
        }

        private void ShowStepTypeDetailButton_Click(object sender, EventArgs e)
        {
            // The button toggles the window; it is repositioned before each show because the
            // wizard may have moved or resized while it was hidden.
            if (m_StepTypeDescription.Visible)
            {
                m_StepTypeDescription.Visible = false;
            }
            else
            {
                MoveShowStepType();
                // Passing the wizard as owner keeps the window above the wizard.
                m_StepTypeDescription.Show(Wizard);
            }
        }

        public override void OnPageUnshow()
        {
            // Hidden on page switch and on focus leave alike, so the floating window does not stay
            // up for a page that is no longer active.
            m_StepTypeDescription.Visible = false;
            base.OnPageUnshow();
        }

        protected override void OnLeave(EventArgs e)
        {
            m_StepTypeDescription.Visible = false;
            base.OnLeave(e);
        }

        void Wizard_Move(object sender, EventArgs e)
        {
            if (m_StepTypeDescription.Visible)
                MoveShowStepType();
        }

        /// <summary>
        /// Sums the Location of the button and of each parent up to the topmost control, so the
        /// result includes the top-level window's own position. The start point adds the wizard's
        /// frame size (outer bounds minus client area on each axis) and the button's height plus
        /// its bottom margin, which puts the window just below the button. Example: frame 16 by 38,
        /// button 23 high with margin 3 at (10, 200) in a panel at (0, 50) in a wizard at (300,
        /// 100) gives (326, 414).
        /// </summary>
        void MoveShowStepType()
        {
            Control controlX = ShowStepTypeDetailButton;
            Point point = new Point(Wizard.Bounds.Width - Wizard.ClientRectangle.Width, controlX.Height + controlX.Margin.Bottom +
                Wizard.Bounds.Height - Wizard.ClientRectangle.Height);  //site chrome

            while (controlX != null)
            {
                point.X += controlX.Location.X;
                point.Y += controlX.Location.Y;

                controlX = controlX.Parent;
            }

            m_StepTypeDescription.Location = point;

            
        }
        #endregion

        #region Others
        /// <summary>
        /// The repeat count and next step apply only to some step types; IsValid runs after the
        /// enable change so the error state follows it.
        /// </summary>
        void UpdateNumTimesRepeatEnabled()
        {
            NumTimesRepeatTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.Batch);
            NumTimesRepeatTextBox.IsValid();
        }

        void UpdateNextStepEnabled()
        {
            NextStepTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.Next);
            NextStepTextBox.IsValid();
        }
        #endregion

        #region Accel/Decel Time

        /// <summary>
        /// Accel and decel boxes follow the same enable-then-revalidate pattern for the new step
        /// type.
        /// </summary>
        void UpdateAccelTimeEnabled()
        {
            AccelTimeTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.AccelTime);
            AccelTimeTextBox.IsValid();
        }

        void UpdateDecelTimeEnabled()
        {
            DecelTimeTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.DecelTime);
            DecelTimeTextBox.IsValid();
        }
        #endregion

        #region Step Speed
        /// <summary>
        /// Limits and units are updated before IsValid, so the current speed is checked against the
        /// bounds for the new type.
        /// </summary>
        void UpdateStepSpeedEnabled()
        {
            StepSpeedTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.Velocity);

            UpdateStepSpeedMinMax();
            UpdateStepSpeedUnits();

            StepSpeedTextBox.IsValid();

        }

        /// <summary>
        /// SpeedUnits chooses between the Hz and RPM unit texts; the velocity graph axes use the
        /// same choice.
        /// </summary>
        void UpdateStepSpeedUnits()
        {
            if (m_ProfileWizard.StepsInformation.SpeedUnits == SpeedUnitsTypes.Hz)
                StepSpeedUnitsLabel.Text = My.Resources.PF700VC_Step_Page2.P721_Hz;
            else
                StepSpeedUnitsLabel.Text = My.Resources.PF700VC_Step_Page2.P721_RPM;
        }

        /// <summary>
        /// Encoder and position types accept speeds from an internal minimum of 0. Other types may
        /// go negative down to the tighter of ReverseSpeedLimit and -MaxSpeed: ReverseSpeedLimit
        /// -80 with MaxSpeed 60 gives max(-80, -60) = -60, so the range is -60 to 60. The upper
        /// bound is MaxSpeed in every case.
        /// </summary>
        void UpdateStepSpeedMinMax()
        {
            if ((m_StepInfo.StepType == StepTypeEnums.Vel_EncoderIncrBlend) ||
                (m_StepInfo.StepType == StepTypeEnums.Pos_EncoderAbs) ||
                (m_StepInfo.StepType == StepTypeEnums.Pos_EncoderIncr))
            {
                StepSpeedTextBox.UserInternalMinValue = 0;
            }
            else
            {
                double lowerBound = m_ProfileWizard.StepsInformation.ReverseSpeedLimit;
                lowerBound = Math.Max(lowerBound, -(m_ProfileWizard.StepsInformation.MaxSpeed));
                StepSpeedTextBox.UserEngMinValue = lowerBound.ToString();
            }
            StepSpeedTextBox.UserEngMaxValue = m_ProfileWizard.StepsInformation.MaxSpeed.ToString();
            // Makes the box check against the user bounds set above instead of the parameter's own
            // limits.
            StepSpeedTextBox.OverrideParameterBounds = true;
        }

        #endregion

        #region Value
        /// <summary>
        /// dynamisms/colors/text/label text
        /// </summary>
        void UpdateValueEnabledEtc()
        {
            // The value is shown through one of two front controls: ValueComboBox for digital
            // input steps and ValueTextBox for all others. For types that use no value, the text
            // box stays visible but disabled. The transition label and compare radio buttons
            // appear only for parameter level steps.
            StepTypeEnums stepType = m_StepInfo.StepType;
            bool parameterUsed = AllStepsInformation.IsParameterUsed(stepType, StepParamEnums.Value);
            bool levelCompare = (stepType == StepTypeEnums.Vel_ParamLevel);
            bool digitalIn = (stepType == StepTypeEnums.Vel_DigInput);

            ValueParamTextBox.Enabled = parameterUsed;
            ValueComboBox.Enabled = parameterUsed && digitalIn;
            ValueTextBox.Enabled = parameterUsed && !digitalIn;
            ValueComboBox.Visible = parameterUsed && digitalIn;
            ValueTextBox.Visible = !parameterUsed || !digitalIn;

            // Units and caption come from the static tables, indexed by step type value.
            ValueUnitsLabel.Text = m_strValueUnitsLabel[(int)stepType];
            ValueTransitionWhen.Visible = parameterUsed && levelCompare;
            ValuePosCompareRadioButton.Visible = parameterUsed && levelCompare;
            ValueNegCompareRadioButton.Visible = parameterUsed && levelCompare;

            ValueLabel.Text = m_strValueLabel[(int)stepType];

            switch (stepType)
            {
                #region Time and time blend
                case StepTypeEnums.Vel_Time:
                case StepTypeEnums.Vel_TimeBlend:
                    {
                        // Time steps accept 0 up to the wizard's ValueMax, and the text box copies
                        // the parameter box's tool tip with those bounds.
                        ValueParamTextBox.UserEngMinValue = "0";
                        ValueParamTextBox.UserEngMaxValue = m_ProfileWizard.StepsInformation.ValueMax.ToString();
                        ValueParamTextBox.OverrideParameterBounds = true;
                        Wizard.WizardToolTip.SetToolTip(ValueTextBox, Wizard.WizardToolTip.GetToolTip(ValueParamTextBox));
                    }
                    break;
                #endregion

                #region Digital In
                case StepTypeEnums.Vel_DigInput:
                    {
                        // Input numbers 1 to 6 match the six entries of ValueComboBox, where entry
                        // k stands for input k + 1.
                        ValueParamTextBox.UserEngMinValue = "1";
                        ValueParamTextBox.UserEngMaxValue = "6";
                        ValueParamTextBox.OverrideParameterBounds = true;
                    }
                    break;
                #endregion

                #region Positioning
                case StepTypeEnums.Pos_EncoderIncr:
                case StepTypeEnums.Vel_EncoderIncrBlend:
                case StepTypeEnums.Pos_EncoderAbs:
                    {
                        // use what is in the parameters for the min/max
                        ValueParamTextBox.OverrideParameterBounds = false;
                        // The tip shows ValueMin and ValueMax with two decimals, such as 0.00 and
                        // 1000.00, taken from the wizard's step information.
                        Wizard.WizardToolTip.SetToolTip(ValueTextBox, String.Format(My.Resources.PF700VC_Step_Page2.Value_TB_ToolTip, ValueParamTextBox.ParameterNumber, Environment.NewLine,
                            m_ProfileWizard.StepsInformation.ValueMin.ToString("0.00"),
                            m_ProfileWizard.StepsInformation.ValueMax.ToString("0.00")));
                    }
                    break;
                #endregion

                #region Parameter Level
                case StepTypeEnums.Vel_ParamLevel:
                    {
                        // The sign of the value chooses the compare direction, so the bounds are
                        // symmetric: with LastParameter 900 the value may be -900 to 900. The tip
                        // advertises 1 to 900 because the text box holds only the magnitude.
                        ValueParamTextBox.UserEngMinValue = (-m_ProfileWizard.StepsInformation.LastParameter).ToString();
                        ValueParamTextBox.UserEngMaxValue = m_ProfileWizard.StepsInformation.LastParameter.ToString();
                        ValueParamTextBox.OverrideParameterBounds = true;
                        Wizard.WizardToolTip.SetToolTip(ValueTextBox, String.Format(My.Resources.PF700VC_Step_Page2.Value_TB_ToolTip, ValueParamTextBox.ParameterNumber, Environment.NewLine, 1,
                            m_ProfileWizard.StepsInformation.LastParameter.ToString()));
                    }
                    break;
                #endregion
            }

            // Revalidates against the bounds just set, then refreshes the visible control for the
            // new type.
            ValueParamTextBox.IsValid();
            UpdateValue_ValueToVisible();
        }
        #endregion

        /// <summary>
        /// With nothing selected, the closed combo draws the parameter box's text, so an input
        /// number outside the list still shows instead of a blank.
        /// </summary>
        private void ValueComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background
            e.DrawBackground();
            using (Brush textBrush = new SolidBrush(e.ForeColor))
            {
                if (e.Index >= 0)
                    e.Graphics.DrawString(((ComboBox)sender).Items[e.Index].ToString(), e.Font, textBrush, e.Bounds.Location);
                else
                    e.Graphics.DrawString(ValueParamTextBox.Text, e.Font, textBrush, e.Bounds.Location);
            }
            // draw focus rectangle if selected
            e.DrawFocusRectangle();
        }

        #region Value Processing
        /// <summary>
        /// Reentrancy guard shared by UpdateValue_ValueToVisible and UpdateValue_VisibleToValue.
        /// Writing the visible controls raises their change events, which call VisibleToValue, and
        /// writing the parameter can raise its change event, which calls ValueToVisible; while the
        /// flag is set the nested call returns at once.
        /// </summary>
        bool m_bIsUpdatingValue = false;

        /// <summary>
        /// Copies the step's ValueError onto ValueParamTextBox, then mirrors that box's error icon
        /// onto both visible value controls. A digital input step with no auxiliary error and
        /// nothing selected in the combo (a value outside 1 to 6) shows the digital input error
        /// instead. If the map has no ValueError entry, the parameter box keeps its previous
        /// auxiliary error.
        /// </summary>
        void UpdateValue_VisibleError()
        {
            Dictionary<StepInfo.ErrorIconUpdateKey, string> ErrorMap = m_StepInfo.ErrorStrings;
            int visibleInt = ValueComboBox.SelectedIndex;

            string prevError = "";
            if (ErrorMap.ContainsKey(StepInfo.ErrorIconUpdateKey.ValueError))
            {
                ValueParamTextBox.AuxiliaryError = ErrorMap[StepInfo.ErrorIconUpdateKey.ValueError];
            }
            if (string.IsNullOrEmpty(ValueParamTextBox.AuxiliaryError)
                && m_StepInfo.StepType == StepTypeEnums.Vel_DigInput
                && visibleInt < 0)
            {
                prevError = My.Resources.Resources.Value_DigIn_Error;
            }
            else
            {
                prevError = Wizard.WizardErrorProvider.GetError(ValueParamTextBox);
            }

            Wizard.WizardErrorProvider.SetError(ValueComboBox, prevError);
            Wizard.WizardErrorProvider.SetError(ValueTextBox, prevError);
        }

        /// <summary>
        /// Runs on any change of this step's value parameter. For parameter level steps the dwell
        /// label names the parameter chosen by the value, so it is refreshed as well.
        /// </summary>
        void Value_ValueChangeEvent(object sender, ParameterValueEventArgs e)
        {
            UpdateValue_ValueToVisible();
            if (m_StepInfo.StepType == StepTypeEnums.Vel_ParamLevel)
                UpdateDwellEnabled_Name();
        }

        /// <summary>
        /// sets the visible value (value text box or value combo box) and the check boxes to what is in
        /// the value parameter (m_CurrentStep.Value)
        /// 
        /// this is run on a value param value change event
        /// </summary>
        void UpdateValue_ValueToVisible()
        {
            // since setting combo box's selectedIndex and radio boxes, this event will
            // trigger. and since this event just happened, it doesn't need to be run again
            if (m_bIsUpdatingValue)
            {
                return;
            }

            m_bIsUpdatingValue = true;
            try
            {

                // The cast truncates toward zero: 3.9 gives 3 and -2.7 gives -2.
                double value = m_StepInfo.Value;
                int intValue = (int)value;

                // Cleared first so non-digital types leave no stale selection, and an invalid
                // input number leaves the combo empty.
                ValueComboBox.SelectedIndex = -1;
                switch (m_StepInfo.StepType)
                {
                    case StepTypeEnums.Vel_Time:
                    case StepTypeEnums.Vel_TimeBlend:
                        ValueTextBox.Text = value.ToString("F2");
                        break;
                    case StepTypeEnums.Vel_DigInput:
                        // Value n selects entry n - 1, so 4 selects the fourth entry. A value of 0
                        // passes the check and sets index -1 (nothing selected); negative values
                        // or values above the item count only repaint the empty box.
                        if (ValueComboBox.Items.Count >= intValue && intValue >= 0)
                            ValueComboBox.SelectedIndex = intValue - 1;
                        else
                            ValueComboBox.Invalidate();
                        break;
                    case StepTypeEnums.Pos_EncoderIncr:
                    case StepTypeEnums.Vel_EncoderIncrBlend:
                    case StepTypeEnums.Pos_EncoderAbs:
                        ValueTextBox.Text = value.ToString("F2");
                        break;
                    case StepTypeEnums.Vel_ParamLevel:
                        // Magnitude goes in the box and the sign in the radio buttons: -45 shows
                        // 45 with the negative compare checked. A value of 0 also checks negative.
                        ValueTextBox.Text = Math.Abs(value).ToString();
                        if (intValue > 0)
                            ValuePosCompareRadioButton.Checked = true;
                        else
                            ValueNegCompareRadioButton.Checked = true;
                        break;
                    case StepTypeEnums.Pos_EndHoldPos:
                    case StepTypeEnums.Vel_End:
                    default:
                        // End types carry no value, so the box is emptied.
                        ValueTextBox.Text = "";
                        break;
                }
            }
            finally
            {
                // finally clears the guard even if a setter throws, so later updates are not
                // blocked.
                m_bIsUpdatingValue = false;
            }

            // Runs outside the guard, once the controls hold the new value.
            UpdateValue_VisibleError();
        }

        /// <summary>
        /// sets the value param to what is visible
        /// </summary>
        void UpdateValue_VisibleToValue()
        {
            if (m_bIsUpdatingValue)
            {
                return;
            }

            m_bIsUpdatingValue = true;
            try
            {
                // convert user input to param value
                CachedParameter cachedParameter = Wizard.GetCachedParameter(ValueParamTextBox.PortNumber, ValueParamTextBox.ParameterNumber);
                StepTypeEnums stepType = m_StepInfo.StepType;
                switch (stepType)
                {
                    case StepTypeEnums.Vel_Time:
                    case StepTypeEnums.Vel_TimeBlend:
                        cachedParameter.SetValue(ValueTextBox.Text);
                        break;
                    case StepTypeEnums.Vel_DigInput:
                        // With nothing selected, SelectedIndex is -1 and this writes 0.
                        cachedParameter.SetValue((ValueComboBox.SelectedIndex + 1).ToString()); // +1 since 0 in the combo box is the first digital out
                        break;
                    case StepTypeEnums.Pos_EncoderIncr:
                    case StepTypeEnums.Vel_EncoderIncrBlend:
                    case StepTypeEnums.Pos_EncoderAbs:
                        cachedParameter.SetValue(ValueTextBox.Text);
                        break;
                    case StepTypeEnums.Vel_ParamLevel:
                        double parameterValue;
                        // Text that does not parse leaves the parameter unchanged. Otherwise, 45
                        // with the negative compare checked is written as -45.
                        if (double.TryParse(ValueTextBox.Text, out parameterValue))
                        {
                            if (ValueNegCompareRadioButton.Checked)
                                parameterValue *= -1;
                            cachedParameter.SetValue(parameterValue.ToString());
                        }
                        break;
                    case StepTypeEnums.Vel_End:
                    case StepTypeEnums.Pos_EndHoldPos:
                    default:
                        // Returning inside try still runs finally, but skips
                        // UpdateValue_VisibleError below.
                        return; // do nothing
                }
            }
            finally
            {
                m_bIsUpdatingValue = false;
            }
            UpdateValue_VisibleError();
        }

        /// <summary>
        /// run when the the user changes a component of the value, so the param value can be updated -- this is either combo box/text box value changed events or check box clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Value_UserUpdate(object sender, EventArgs e)
        {
            // Wired to ValueComboBox.SelectedIndexChanged, ValueTextBox.Validated and
            // ValuePosCompareRadioButton.CheckedChanged. The positive button's event covers both
            // buttons, because checking one radio button unchecks the other in the same container.
            UpdateValue_VisibleToValue();
        }

        /// <summary>
        /// for the value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueTextBox_TextChanged(object sender, EventArgs e)
        {
            // While the box shows an error, every keystroke is pushed so the error clears as soon
            // as the text is acceptable; otherwise the value is written only on Validated.
            if (!String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(ValueTextBox)))
            {
                UpdateValue_VisibleToValue();
            }
        }
        #endregion

        /// <summary>
        /// everything
        /// </summary>
        void UpdateDwellEnabled_Name()
        {
            // For the dwell-type cases the dwell box is a time with 0.00 to parameter-max bounds.
            // For parameter level steps it is labelled with the name and units of
            // m_StepInfo.DwellParameterInfo, which depends on the step's Value. Enable state comes
            // from IsParameterUsed first and may be overridden below.
            DwellTextBox.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, StepParamEnums.Dwell);

            StepTypeEnums stepType = m_StepInfo.StepType;
            switch (stepType)
            {
                #region uses dwell as dwell
                case StepTypeEnums.Vel_End:
                case StepTypeEnums.Vel_Time:
                case StepTypeEnums.Vel_DigInput:
                case StepTypeEnums.Pos_EncoderIncr:
                case StepTypeEnums.Pos_EncoderAbs:
                case StepTypeEnums.Pos_EndHoldPos:
                    {
                        // Decimal 0 with scale 2, so the minimum prints with two decimal places,
                        // as 0.00 in cultures using a dot.
                        string minDwell = new decimal(0, 0, 0, false, 2).ToString();
                        // The maximum is the engineering maximum of the dwell parameter itself.
                        string maxDwell = Wizard.GetCachedParameter(DwellTextBox.ParameterID).piEng.strEngMaxValue;
                        DwellTextBox.UserEngMaxValue = maxDwell;
                        DwellTextBox.UserEngMinValue = minDwell;
                        DwellTextBox.OverrideParameterBounds = true;
                        // Dwell shares its unit text with the accel time.
                        DwellUnitsLabel.Text = AccelTimeUnitsLabel.Text;
                        DwellLabel.Text = My.Resources.PF700VC_Step_Page2.P725_Dwell;
                        break;
                    }
                #endregion

                #region dwell is an overloaded parameter 
                // Other types reset the label and units. Case order in a switch doesn't matter, so
                // this default still applies only to types without their own case.
                default:
                    {
                        DwellUnitsLabel.Text = AccelTimeUnitsLabel.Text; // reset
                        DwellLabel.Text = My.Resources.PF700VC_Step_Page2.P725_Dwell;
                        break;
                    }
                case StepTypeEnums.Vel_ParamLevel:
                    {
                        // reset the bounds
                        DwellTextBox.OverrideParameterBounds = false;

                        double value = m_StepInfo.Value;
                        int intValue = (int)value;
                        // True when the value is whole within 0.001: 12.0005 gives 12 > 11.9995,
                        // true; 12.5 gives 12 > 12.499, false; -12.5 truncates to -12 and fails
                        // the same way.
                        bool isTotallyValid = Math.Abs(intValue) > Math.Abs(value) - .001;

                        // The value does not name a usable parameter when the value box has an
                        // error, the value is not whole, it lies outside -LastParameter to
                        // LastParameter, or it is 0. Then the dwell box stays enabled with an
                        // unknown-parameter label and no units, and the early return skips
                        // IsValid.
                        if (!String.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(ValueTextBox)) ||
                            !isTotallyValid ||
                            intValue < -m_ProfileWizard.StepsInformation.LastParameter ||
                            intValue > m_ProfileWizard.StepsInformation.LastParameter || Math.Abs(intValue) < 1)
                        {
                            DwellUnitsLabel.Text = "";
                            DwellTextBox.Enabled = true;
                            DwellLabel.Text = My.Resources.PF700VC_Step_Page2.P725_ParamUnknown;
                            return;
                        }
                        else
                        {
                            // The parameter name is trimmed before it is put into the label
                            // format.
                            DwellLabel.Text = String.Format(My.Resources.PF700VC_Step_Page2.P725_Param, m_StepInfo.DwellParameterInfo.strName.Trim());
                            DwellUnitsLabel.Text = m_StepInfo.DwellParameterInfo.strUnit;
                        }
                        break;
                    }
                #endregion
            }
            DwellTextBox.IsValid();
        }

        #region Graphs
        /// <summary>
        /// Clicking segment 0 or 5 navigates to the previous or next step's page instead of
        /// selecting the segment; segments 1 to 4 become the current segment. The previous step
        /// comes from GetPrevStepInExecuteOrder, so if that returns step 4 the page is Step1Page +
        /// 4 - 1 = 5.
        /// </summary>
        void VelocityGraphControl_StepChangeEvent(object sender, CurrentStepChange e)
        {
            if (e.NewStep == 0)
            {
                Wizard.SetCurrentPage(Step1Page + m_ProfileWizard.StepsInformation.GetPrevStepInExecuteOrder(m_StepInfo).Step - 1);
            }
            else if (e.NewStep == 5)
            {
                // No navigation happens when the next step is missing or is this same step.
                if (m_StepInfo.NextStep != m_StepInfo && m_StepInfo.NextStep != null)
                {
                    Wizard.SetCurrentPage(Step1Page + m_StepInfo.NextStep.Step - 1);
                }
            }
            else
            {
                VelocityGraphControl.CurrentStep = e.NewStep;
                // sender is the graph itself, so UpdateGraphSelectionInfo keeps the segment and
                // only updates drag permissions and bold labels.
                UpdateGraphSelectionInfo(sender as Control);
            }
        }

        /// <summary>
        /// Turns a drag along the time axis into step data: segment 2 changes Value, segment 4 the
        /// dwell, and segments 1 and 3 the accel or decel through StepInfo. Other segments are
        /// ignored.
        /// </summary>
        void VelocityGraphControl_TimeChangeEvent(object sender, TimeChange e)
        {
            List<List<PointF>> VelocityValues = m_StepInfo.GetVelocityValues();

            switch (e.WhichStep)
            {
                case 2: // ramp to velocity
                    // Shifts Value by the difference between e.TimeValue and the X of segment 2's
                    // last point: Value 2, last X 5.0 and TimeValue 5.5 give 2.5.
                    double TimeGoneByInStep = m_StepInfo.Value + e.TimeValue - VelocityValues[(int)e.WhichStep][VelocityValues[(int)e.WhichStep].Count - 1].X;

                    // Snapped only when the drag changed the time; otherwise the computed value is
                    // stored as is.
                    if (e.TimeValue != e.PreDrag_TimeValue)
                    {
                        // value continue from step before, so clamp to the two digits behind the decimal point
                        double x_Sigdig = (double)VelocityGraphControl.X_SigDig_Drag;
                        int x_PostDigDec = VelocityGraphControl.X_DigPostDec_Drag;

                        // Exponent is the place to round at, so that floor(X_SigDig_Drag)
                        // significant digits remain. With X_SigDig_Drag 2 and 3.14159: floor(log10
                        // 3.14159) = 0, so Exponent = 0 - 2 + 1 = -1, and BaseValue below is 0.1 *
                        // round(31.4159) = 3.1.
                        double Exponent = Math.Floor(Math.Log10(Math.Abs(TimeGoneByInStep))) - (double)Math.Floor(x_Sigdig) + 1;

                        // +1, since want one sig dif above sigfigs -- cut out floating points
                        double BaseValue = 0;
                        // A zero time makes log10 return negative infinity, so BaseValue stays 0
                        // and a time of 0 is stored.
                        if (!(double.IsInfinity(Exponent) || double.IsNaN(Exponent)))
                        {
                            BaseValue = Math.Pow(10, Exponent) * Math.Round(TimeGoneByInStep / Math.Pow(10, Exponent));

                            // A fractional part of .5 in X_SigDig_Drag snaps to half steps of the
                            // last kept digit. For 3.14159 at Exponent -1: dummyValue = 0.1 *
                            // round(314.159) = 31.4, difference = 31.4 - 31 = 0.4, scaled by 10
                            // this is 4 >= 2.5, so 0.05 is added, giving 3.15. For 3.16 the scaled
                            // difference is (31.6 - 32) * 10 = -4, so 0.05 comes off 3.2, again
                            // 3.15.
                            if (x_Sigdig - (int)x_Sigdig > .49 &&
                                x_Sigdig - (int)x_Sigdig < .51)
                            { // exactly .5, then round to the nearest

                                // get 1 sig dif above to do the rounding 5 shtuff
                                double dummyValue = Math.Pow(10, Exponent) * Math.Round(TimeGoneByInStep / Math.Pow(10, Exponent - 1));

                                // difference in value from dummyValue after cutting the decimal places
                                double difference = dummyValue - (BaseValue * 10);

                                // if the difference will make the baseValue round up or down
                                if (difference * Math.Pow(10, -Exponent) <= -2.5)
                                { // 3 3 6 7.4(75) 3 3 6 7.5(25)

                                    // 5 / 10^(1 - Exponent) is half a unit of the last kept digit:
                                    // at Exponent -1 that is 5 / 100 = 0.05.
                                    BaseValue -= 5 / Math.Pow(10, 1 - Exponent);
                                }
                                else if (difference * Math.Pow(10, -Exponent) >= 2.5)
                                { // 4 1 3 9.4(65) 4 1 3 9.5(35)
                                    BaseValue += 5 / Math.Pow(10, 1 - Exponent);
                                }
                            }
                            else if (x_Sigdig - (int)x_Sigdig > .19 &&
                                     x_Sigdig - (int)x_Sigdig < .21)
                            { // exactly .2, then round to the nearest

                                // get 1 sig dif above to do the rounding 5 shtuff
                                double dummyValue = Math.Pow(10, Exponent) * Math.Floor(TimeGoneByInStep / Math.Pow(10, Exponent - 1));

                                // difference in value from dummyValue after cutting the further decimal places
                                double difference = dummyValue - (BaseValue * 10);

                                // if the difference will make the baseValue round up or down
                                if (difference * Math.Pow(10, -Exponent) <= -3)
                                { // 3 3 6 5.2(6xxx) 3 3 6 5.3(9xxx) round down
                                    // In the .2 branch the extra digit is floored, not rounded,
                                    // and the scaled difference picks a step of two or four tenths
                                    // of the kept unit: -3 or less removes four, -1 or less
                                    // removes two.
                                    BaseValue -= 4 / Math.Pow(10, 1 - Exponent);
                                }
                                else if (difference * Math.Pow(10, -Exponent) <= -1)
                                { // 3 3 1 2.2(4xxx) 3 3 1 2.3(9xxx) round down
                                    BaseValue -= 2 / Math.Pow(10, 1 - Exponent);
                                }
                                else if (difference * Math.Pow(10, -Exponent) >= 3)
                                { // 4 5 0 9.0(2xxx) 4 5 0 9.1(8xxx) round up
                                    // Example for the .2 branch: 3.14159 at Exponent -1 gives
                                    // BaseValue 3.1 and dummyValue 0.1 * floor(314.159) = 31.4, a
                                    // scaled difference of 4 >= 3, so 4 / 100 = 0.04 is added,
                                    // giving 3.14.
                                    BaseValue += 4 / Math.Pow(10, 1 - Exponent);
                                }
                                else if (difference * Math.Pow(10, -Exponent) >= 1)
                                { // 4 9 3 6.8(5xxx) 4 9 3 6.9(8xxx) round up
                                    BaseValue += 2 / Math.Pow(10, 1 - Exponent);
                                }
                            }
                        }

                        // Final rounding to X_DigPostDec_Drag decimals also removes floating-point
                        // residue left by the power-of-ten arithmetic.
                        TimeGoneByInStep = Math.Round(BaseValue, x_PostDigDec);
                    }
                    m_StepInfo.Value = TimeGoneByInStep; // since value is used for time in ramp to velocity
                    break;
                case 4: // dwell
                    m_StepInfo.Dwell = e.TimeValue;
                    break;
                case 1: // ramp up/down
                case 3:
                    // The segment number is cast straight to IntraStepParts, so segments 1 and 3
                    // must match the ramp members of that enum.
                    m_StepInfo.UpdateAccelDecelRateFromNewVelTime((StepInfo.IntraStepParts)e.WhichStep, e.TimeValue, e.PreDrag_TimeValue);
                    break;
            }
        }
        /// <summary>
        /// Only the height of the ramp-to-velocity part is handled here. Encoder and position types
        /// store its magnitude, which keeps their speed non-negative as UpdateStepSpeedMinMax
        /// requires.
        /// </summary>
        void VelocityGraphControl_Y_ChangeEvent(object sender, Y_Change e)
        {
            switch ((StepInfo.IntraStepParts)e.WhichStep)
            {
                case StepInfo.IntraStepParts.RampToVelocity:
                    if (m_StepInfo.StepType == StepTypeEnums.Pos_EncoderAbs || m_StepInfo.StepType == StepTypeEnums.Pos_EncoderIncr ||
                        m_StepInfo.StepType == StepTypeEnums.Vel_EncoderIncrBlend)
                    {
                        m_StepInfo.Velocity = Math.Abs(e.Y_Value);
                    }
                    else
                    {
                        m_StepInfo.Velocity = e.Y_Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// The axis title carries the current speed units. Each of the six point lists from
        /// GetVelocityValues is copied into an ArrayList for SetStepValues, and the graph's
        /// starting height is the first point of the previous-step segment.
        /// </summary>
        void UpdateVelocityGraph()
        {
            // units
            string stringVelUnits = (m_ProfileWizard.StepsInformation.SpeedUnits == SpeedUnitsTypes.Hz) ?
                My.Resources.PF700VC_Step_Page2.P721_Hz : My.Resources.PF700VC_Step_Page2.P721_RPM;
            string stringVelAxis = string.Format(My.Resources.PF700VC_Step_Page2.VelocityGraph_YAxis, stringVelUnits);
            VelocityGraphControl.Y_AxisTitle = stringVelAxis;

            // values
            List<List<PointF>> stepValues = m_StepInfo.GetVelocityValues();

            VelocityGraphControl.Starting_Y_Value = stepValues[0][0].Y;
            // GetVelocityValues must return at least six lists, one per segment.
            for (int i = 0; i <= 5; i++) // six steps: 0 - 5
            {
                ArrayList actualValuesI = new ArrayList(stepValues[i]);
                VelocityGraphControl.SetStepValues(i, actualValuesI);
            }
        }

        /// <summary>
        /// Finds the graph segment that matches the control that got focus, sets both graphs'
        /// CurrentStep to it (-1 for none), then sets drag permissions and bolds the labels tied to
        /// that segment. Only the velocity and position tabs have a table; with the Steps tab
        /// selected, both graphs are cleared, fonts are reset and the method returns.
        /// </summary>
        void UpdateGraphSelectionInfo(Control SelectedControl)
        {
            //only used for the velocity/position graphs (the step page graph uses the steps info graph too)
            StepTypeEnums stepType = m_StepInfo.StepType;

            GraphControl graphControl = null;
            bool[,,] dragable = null;
            if (GraphsTabControl.SelectedTab == VelocityTabPage)
            {
                graphControl = VelocityGraphControl;
                dragable = m_VelGraphDragable;
            }
            else if (GraphsTabControl.SelectedTab == PositionTabPage)
            {
                graphControl = PositionGraphControl;
                dragable = m_PosGraphDragable;
            }

            // Also clears both graphs when the step type value has no row in the table.
            if (graphControl == null || stepType < StepTypeEnums.Vel_End || stepType >= (StepTypeEnums)dragable.GetLength(0))
            {
                VelocityGraphControl.CurrentStep = -1;
                PositionGraphControl.CurrentStep = -1;
            }
            else if (SelectedControl == StepSpeedTextBox)
            {
                int newIndex = -1;
                if (GraphsTabControl.SelectedTab == VelocityTabPage)
                {
                    // Picks the first segment whose height is draggable: for a row { {true,false},
                    // {true,true}, ... } the speed box selects segment 2. On the position tab the
                    // speed box selects nothing.
                    if (dragable[(int)stepType, 0, 1])
                        newIndex = 1;
                    else if (dragable[(int)stepType, 1, 1])
                        newIndex = 2;
                    else if (dragable[(int)stepType, 2, 1])
                        newIndex = 3;
                    else if (dragable[(int)stepType, 3, 1])
                        newIndex = 4;
                }
                VelocityGraphControl.CurrentStep = newIndex;
                PositionGraphControl.CurrentStep = newIndex;
            }
            else if (SelectedControl == AccelTimeTextBox)
            {
                int newIndex = -1;
                // Accel time maps to segment 1, decel to 3 and dwell to 4, each only when that
                // segment's time is draggable for the type.
                if (dragable[(int)stepType, 0, 0])
                    newIndex = 1;

                VelocityGraphControl.CurrentStep = newIndex;
                PositionGraphControl.CurrentStep = newIndex;
            }
            else if (SelectedControl == DecelTimeTextBox)
            {
                int newIndex = -1;
                if (dragable[(int)stepType, 2, 0])
                    newIndex = 3;

                VelocityGraphControl.CurrentStep = newIndex;
                PositionGraphControl.CurrentStep = newIndex;
            }
            else if (SelectedControl == ValueTextBox || SelectedControl == ValueComboBox)
            {
                int newIndex = -1;
                // On the velocity tab the value is the time of segment 2. On the position tab it
                // is the height of the first y-draggable segment, so the row { {true,false},
                // {false,false}, {true,true}, {true,true} } selects segment 3.
                if (GraphsTabControl.SelectedTab == VelocityTabPage)
                {
                    if (dragable[(int)stepType, 1, 0])
                        newIndex = 2;
                }
                else
                {
                    if (dragable[(int)stepType, 0, 1])
                        newIndex = 1;
                    else if (dragable[(int)stepType, 1, 1])
                        newIndex = 2;
                    else if (dragable[(int)stepType, 2, 1])
                        newIndex = 3;
                    else if (dragable[(int)stepType, 3, 1])
                        newIndex = 4;
                }
                VelocityGraphControl.CurrentStep = newIndex;
                PositionGraphControl.CurrentStep = newIndex;
            }
            else if (SelectedControl == DwellTextBox)
            {
                int newIndex = -1;
                if (dragable[(int)stepType, 3, 0])
                    newIndex = 4;

                VelocityGraphControl.CurrentStep = newIndex;
                PositionGraphControl.CurrentStep = newIndex;
            }
            else if (SelectedControl != VelocityGraphControl && SelectedControl != PositionGraphControl)
            {
                VelocityGraphControl.CurrentStep = -1;
                PositionGraphControl.CurrentStep = -1;
            }


            // color of labels
            Font regularFont = new Font(StepTypeLabel.Font.Name, StepTypeLabel.Font.SizeInPoints, FontStyle.Regular);
            StepSpeedLabel.Font = regularFont;
            AccelTimeLabel.Font = regularFont;
            DecelTimeLabel.Font = regularFont;
            ValueLabel.Font = regularFont;
            DwellLabel.Font = regularFont;

            if (graphControl == null)
                return;

            // set the step's dargability
            if (graphControl.CurrentStep > 0 && graphControl.CurrentStep < 5)
            {
                graphControl.Allow_X_Dragging = dragable[(int)stepType, graphControl.CurrentStep - 1, 0];
                graphControl.Allow_Y_Dragging = dragable[(int)stepType, graphControl.CurrentStep - 1, 1];
            }
            else
            {
                graphControl.Allow_X_Dragging = false;
                graphControl.Allow_Y_Dragging = false;
            }

            // update the labels
            if (GraphsTabControl.SelectedTab == VelocityTabPage)
                SetBoldFromVelocityGraph();
            else if (GraphsTabControl.SelectedTab == PositionTabPage)
                SetBoldFromPositionGraph();
        }

        /// <summary>
        /// A draggable time on segment 1 bolds both the accel and decel labels, on segment 3 decel
        /// and on 4 dwell. A draggable height bolds the value label, since position heights are
        /// written into Value.
        /// </summary>
        void SetBoldFromPositionGraph()
        {
            Font boldFont = new Font(StepTypeLabel.Font.Name, StepTypeLabel.Font.SizeInPoints, FontStyle.Bold);
            StepTypeEnums stepType = m_StepInfo.StepType;

            // Nothing is bolded when no segment is selected (-1) or segment 0 is current.
            if (stepType < StepTypeEnums.Vel_End || PositionGraphControl.CurrentStep - 1 < 0 ||
                stepType >= (StepTypeEnums)m_PosGraphDragable.GetLength(0))
                return;

            if (m_PosGraphDragable[(int)stepType, PositionGraphControl.CurrentStep - 1, 0]) // x-axis
            {
                switch (PositionGraphControl.CurrentStep)
                {
                    case 1:
                        AccelTimeLabel.Font = boldFont;
                        DecelTimeLabel.Font = boldFont;
                        break;
                    case 3:
                        DecelTimeLabel.Font = boldFont;
                        break;
                    case 4:
                        DwellLabel.Font = boldFont;
                        break;
                }
            }

            if (m_PosGraphDragable[(int)stepType, PositionGraphControl.CurrentStep - 1, 1]) // y-axis
                ValueLabel.Font = boldFont;
        }

        /// <summary>
        /// Same scheme as the position version, except that segment 2's time bolds the value label,
        /// since that time is Value, and a draggable height bolds the speed label.
        /// </summary>
        void SetBoldFromVelocityGraph()
        {
            Font boldFont = new Font(StepTypeLabel.Font.Name, StepTypeLabel.Font.SizeInPoints, FontStyle.Bold);
            StepTypeEnums stepType = m_StepInfo.StepType;

            if (stepType < StepTypeEnums.Vel_End || VelocityGraphControl.CurrentStep - 1 < 0 ||
                stepType >= (StepTypeEnums)m_PosGraphDragable.GetLength(0))
                return;

            if (m_VelGraphDragable[(int)stepType, VelocityGraphControl.CurrentStep - 1, 0]) // x-axis
            {
                switch (VelocityGraphControl.CurrentStep)
                {
                    case 1:
                        AccelTimeLabel.Font = boldFont;
                        DecelTimeLabel.Font = boldFont;
                        break;
                    case 2:
                        ValueLabel.Font = boldFont;
                        break;
                    case 3:
                        DecelTimeLabel.Font = boldFont;
                        break;
                    case 4:
                        DwellLabel.Font = boldFont;
                        break;
                }
            }

            if (m_VelGraphDragable[(int)stepType, VelocityGraphControl.CurrentStep - 1, 1])
                StepSpeedLabel.Font = boldFont;
        }

        /// <summary>
        /// Skipped for types without positioning; StepTypeValueChangeEvent removes the position tab
        /// for those types.
        /// </summary>
        void UpdatePositionGraph()
        {
            if (!m_StepInfo.PositioningUsed)
            {
                return;
            }

            // Like the velocity graph, GetPositionValues must supply six lists, and the starting
            // height is the first point of list 0.
            List<List<PointF>> PositionValues = m_StepInfo.GetPositionValues();

            PositionGraphControl.Starting_Y_Value = PositionValues[0][0].Y;
            if (PositionGraphControl.Starting_Y_Value != 0)
            {
                PositionGraphControl.ShowNon0Y_Values = false;
            }
            else
            {
                PositionGraphControl.ShowNon0Y_Values = true;
            }

            for (int i = 0; i <= 5; i++) // six steps: 0 - 5
            {
                ArrayList actualValuesI = new ArrayList(PositionValues[i]);
                PositionGraphControl.SetStepValues(i, actualValuesI);
            }
        }
        #endregion

        /// <summary>
        /// Same navigation as the velocity graph, except that the previous page comes from
        /// m_StepInfo.PrevStep rather than the execution-order lookup.
        /// </summary>
        void PositionGraphControl_StepChangeEvent(object sender, CurrentStepChange e)
        {
            if (e.NewStep == 0)
            {
                Wizard.SetCurrentPage(Step1Page + m_StepInfo.PrevStep.Step - 1);
            }
            else if (e.NewStep == 5)
            {
                if (m_StepInfo.NextStep != m_StepInfo && m_StepInfo.NextStep != null)
                {
                    Wizard.SetCurrentPage(Step1Page + m_StepInfo.NextStep.Step - 1);
                }
            }
            else
            {
                PositionGraphControl.CurrentStep = e.NewStep;
                UpdateGraphSelectionInfo(sender as Control);
            }
        }

        /// <summary>
        /// No case for segment 2, so the position graph never changes the hold time.
        /// </summary>
        void PositionGraphControl_TimeChangeEvent(object sender, TimeChange e)
        {
            switch (e.WhichStep)
            {
                case 4: // dwell
                    m_StepInfo.Dwell = e.TimeValue;
                    break;
                case 1: // ramp up/down
                case 3:
                    m_StepInfo.UpdateAccelDecelRateFromNewVelTime((StepInfo.IntraStepParts)e.WhichStep, e.TimeValue, e.PreDrag_TimeValue);
                    break;
            }
        }

        /// <summary>
        /// Any of the four position parts writes the dragged height into Value.
        /// </summary>
        void PositionGraphControl_Y_ChangeEvent(object sender, Y_Change e)
        {
            switch ((StepInfo.IntraStepParts)e.WhichStep)
            {
                case StepInfo.IntraStepParts.CommandedPosition:
                case StepInfo.IntraStepParts.FirstPosAfterHold:
                case StepInfo.IntraStepParts.RampFromPos:
                case StepInfo.IntraStepParts.FinalPosAfterHold:
                    m_StepInfo.Value = e.Y_Value;
                    break;
            }
        }

        /// <summary>
        /// Saves the segment under the cursor before any drag begins, and lets the next focus event
        /// through ControlFocusEnter.
        /// </summary>
        void PositionGraphControl_MouseDown(object sender, MouseEventArgs e)
        {
            m_bIgnoreTabFocus = true;
            m_StepInfo.SaveForDragging(PositionGraphControl.CurrentStep);
        }

        /// <summary>
        /// UpdateGraph(UpdateStepsGraph, UpdateVelocityGraph, and UpdatePositionGraph)
        /// </summary>
        public void UpdateStepsGraph()
        {
            // if the profile wizard hasn't been grabbed yet
            if (m_ProfileWizard == null)
                return;

            // units
            string stringVelUnits = (m_ProfileWizard.StepsInformation.SpeedUnits == SpeedUnitsTypes.Hz) ?
                My.Resources.PF700VC_Step_Page2.P721_Hz : My.Resources.PF700VC_Step_Page2.P721_RPM;
            string stringVelAxis = string.Format(My.Resources.PF700VC_Step_Page2.VelocityGraph_YAxis, stringVelUnits);
            m_ProfileWizard.StepsGraph.Y_AxisTitle = stringVelAxis;

            // This step's column in the shared steps graph is its execution index. A step with no
            // execution index (-1), or an index beyond the graph's column count, is not drawn. The
            // third step executed, for example, fills column 2 and is titled with its own step
            // number.
            int executionIndex = m_ProfileWizard.StepsInformation.GetExecutionIndex(m_StepInfo);
            if (executionIndex < 0)
                return;
            GraphControl graphControl = m_ProfileWizard.StepsGraph;
            if (graphControl.NumberOfSteps <= executionIndex)
                return;
            graphControl.SetStepTitle(executionIndex, m_StepInfo.Step.ToString());

            // values
            graphControl.SetStepValues(executionIndex, m_StepInfo.GetStepValues());

            // Sub-control 0 of the column gets the step type text and sub-control 1 the transition
            // text, both set through reflection on their Text property.
            graphControl.EditControl(executionIndex, 0, "Text", System.Reflection.BindingFlags.SetProperty, new object[] { m_StepInfo.StepType_string });

            string stepInfoTransString = "";
            switch (m_StepInfo.StepType)
            {
                case StepTypeEnums.Vel_Time:
                case StepTypeEnums.Vel_TimeBlend:
                    stepInfoTransString = string.Format(My.Resources.PF700VC_Step_Page2.StepGraphTrans_Time_Blend,
                        m_StepInfo.Value_Graph);
                    break;
                case StepTypeEnums.Pos_EncoderIncr:
                case StepTypeEnums.Vel_EncoderIncrBlend:
                case StepTypeEnums.Pos_EncoderAbs:
                    stepInfoTransString = string.Format(My.Resources.PF700VC_Step_Page2.StepGraphTrans_EncAbs_IncBlend,
                        m_StepInfo.Value_Graph);
                    break;
                case StepTypeEnums.Pos_EndHoldPos:
                    stepInfoTransString = My.Resources.PF700VC_Step_Page2.StepGraph_EndHoldPos;
                    break;
                case StepTypeEnums.Vel_DigInput:
                    stepInfoTransString = string.Format(My.Resources.PF700VC_Step_Page2.StepGraphTrans_DigIn,
                        m_StepInfo.Value_Graph);
                    break;
                case StepTypeEnums.Vel_End:
                    stepInfoTransString = My.Resources.PF700VC_Step_Page2.StepGraphTrans_End;
                    break;
                case StepTypeEnums.Vel_ParamLevel:
                    // Positive and non-positive values choose different formats, and both print
                    // the magnitude, so the sign only selects the wording.
                    if (m_StepInfo.Value_Graph > 0) // get rid of - sign
                    {
                        stepInfoTransString = string.Format(My.Resources.PF700VC_Step_Page2.StepGraphTrans_ParamLevel,
                            Math.Abs(m_StepInfo.Value_Graph), m_StepInfo.Dwell_Graph);
                    }
                    else
                    {
                        stepInfoTransString = string.Format(My.Resources.PF700VC_Step_Page2.StepGraphTrans_ParamLevel1,
                            Math.Abs(m_StepInfo.Value_Graph), m_StepInfo.Dwell_Graph);
                    }
                    break;
            }
            graphControl.EditControl(executionIndex, 1, "Text", System.Reflection.BindingFlags.SetProperty, new object[] { stepInfoTransString });
        }

        /// <summary>
        /// Focus entering the graphs TabControl is ignored unless a graph mouse-down has set
        /// m_bIgnoreTabFocus. Every processed event clears the flag and passes the control to
        /// UpdateGraphSelectionInfo.
        /// </summary>
        private void ControlFocusEnter(object sender, EventArgs e)
        {
            if (!(sender is TabControl) || m_bIgnoreTabFocus)
            {
                m_bIgnoreTabFocus = false;
                UpdateGraphSelectionInfo(sender as Control);
            }
        }

        /// <summary>
        /// Each tab uses its own dragability table, so switching tabs clears the selection.
        /// </summary>
        private void GraphsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGraphSelectionInfo(null);
        }

        /// <summary>
        /// Leaving the page clears the graph selection and the label highlighting.
        /// </summary>
        private void PageLeaveFocus(object sender, System.EventArgs e)
        {
            UpdateGraphSelectionInfo(null);
        }

        private void VelocityGraphControl_MouseDown(object sender, MouseEventArgs e)
        {
            m_bIgnoreTabFocus = true;

            // Same as the position graph's mouse-down, using the velocity graph's current segment.
            m_StepInfo.SaveForDragging(VelocityGraphControl.CurrentStep);
        }

        /// <summary>
        /// Velocity first, then position, then the shared steps graph.
        /// </summary>
        void UpdateGraphs()
        {
            UpdateVelocityGraph();
            UpdatePositionGraph();
            UpdateStepsGraph();
        }

        /// <summary>
        /// Raised by StepInfo whenever its graph points change.
        /// </summary>
        void m_CurrentStep_StepGraphPointsUpdated(object sender, EventArgs e)
        {
            UpdateGraphs();
        }

        private void StepTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Revalidates on each selection so the error state follows the chosen type.
            StepTypeComboBox.IsValid();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_Step_Page));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.StepTypeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.StepTypeLabel = new System.Windows.Forms.Label();
            this.StepTypeTitleLabel = new System.Windows.Forms.Label();
            this.ShowStepTypeDetailButton = new System.Windows.Forms.Button();
            this.NumTimesRepeatLabel = new System.Windows.Forms.Label();
            this.NumTimesRepeatTextBox = new RADrvWizardControls.ParameterTextBox();
            this.NextStepLabel = new System.Windows.Forms.Label();
            this.NextStepTextBox = new RADrvWizardControls.ParameterTextBox();
            this.AccelTimeLabel = new System.Windows.Forms.Label();
            this.AccelTimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.DecelTimeLabel = new System.Windows.Forms.Label();
            this.DecelTimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.AccelTimeUnitsLabel = new System.Windows.Forms.Label();
            this.DecelTimeUnitsLabel = new System.Windows.Forms.Label();
            this.StepSpeedLabel = new System.Windows.Forms.Label();
            this.StepSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.StepSpeedUnitsLabel = new System.Windows.Forms.Label();
            this.ValueLabel = new System.Windows.Forms.Label();
            this.ValueParamTextBox = new RADrvWizardControls.ParameterTextBox();
            this.ValueUnitsLabel = new System.Windows.Forms.Label();
            this.ValueComboBox = new System.Windows.Forms.ComboBox();
            this.ValueTextBox = new System.Windows.Forms.TextBox();
            this.DwellLabel = new System.Windows.Forms.Label();
            this.DwellTextBox = new RADrvWizardControls.ParameterTextBox();
            this.DwellUnitsLabel = new System.Windows.Forms.Label();
            this.ValueTransitionWhen = new System.Windows.Forms.Label();
            this.ValuePosCompareRadioButton = new System.Windows.Forms.RadioButton();
            this.ValueNegCompareRadioButton = new System.Windows.Forms.RadioButton();
            this.GraphsTabControl = new System.Windows.Forms.TabControl();
            this.StepsTabPage = new System.Windows.Forms.TabPage();
            this.VelocityTabPage = new System.Windows.Forms.TabPage();
            this.VelocityGraphControl = new RADrvWizardControls.GraphControl();
            this.PositionTabPage = new System.Windows.Forms.TabPage();
            this.PositionGraphControl = new RADrvWizardControls.GraphControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.GraphsTabControl.SuspendLayout();
            this.VelocityTabPage.SuspendLayout();
            this.PositionTabPage.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.AccessibleDescription = null;
            this.TitleLabel.AccessibleName = null;
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // StepTypeComboBox
            // 
            this.StepTypeComboBox.AccessibleDescription = null;
            this.StepTypeComboBox.AccessibleName = null;
            this.StepTypeComboBox.AllowReserved = false;
            resources.ApplyResources(this.StepTypeComboBox, "StepTypeComboBox");
            this.StepTypeComboBox.BackgroundImage = null;
            this.StepTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.StepTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StepTypeComboBox.Font = null;
            this.StepTypeComboBox.FormattingEnabled = true;
            this.StepTypeComboBox.HideReserved = true;
            this.StepTypeComboBox.KeepFocusWhenInvalid = false;
            this.StepTypeComboBox.Name = "StepTypeComboBox";
            this.StepTypeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 720, ZenmeTro.ParameterType.RealParameter);
            this.StepTypeComboBox.ParameterNumber = 720;
            this.StepTypeComboBox.PortNumber = 0;
            this.StepTypeComboBox.SelectedEnum = -1;
            this.StepTypeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.StepTypeComboBox_DrawItem);
            this.StepTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.StepTypeComboBox_SelectedIndexChanged);
            this.StepTypeComboBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // StepTypeLabel
            // 
            this.StepTypeLabel.AccessibleDescription = null;
            this.StepTypeLabel.AccessibleName = null;
            resources.ApplyResources(this.StepTypeLabel, "StepTypeLabel");
            this.StepTypeLabel.Font = null;
            this.StepTypeLabel.Name = "StepTypeLabel";
            // 
            // StepTypeTitleLabel
            // 
            this.StepTypeTitleLabel.AccessibleDescription = null;
            this.StepTypeTitleLabel.AccessibleName = null;
            resources.ApplyResources(this.StepTypeTitleLabel, "StepTypeTitleLabel");
            this.StepTypeTitleLabel.Font = null;
            this.StepTypeTitleLabel.Name = "StepTypeTitleLabel";
            // 
            // ShowStepTypeDetailButton
            // 
            this.ShowStepTypeDetailButton.AccessibleDescription = null;
            this.ShowStepTypeDetailButton.AccessibleName = null;
            resources.ApplyResources(this.ShowStepTypeDetailButton, "ShowStepTypeDetailButton");
            this.ShowStepTypeDetailButton.BackgroundImage = null;
            this.ShowStepTypeDetailButton.Font = null;
            this.ShowStepTypeDetailButton.Name = "ShowStepTypeDetailButton";
            this.ShowStepTypeDetailButton.UseVisualStyleBackColor = true;
            this.ShowStepTypeDetailButton.Click += new System.EventHandler(this.ShowStepTypeDetailButton_Click);
            this.ShowStepTypeDetailButton.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // NumTimesRepeatLabel
            // 
            this.NumTimesRepeatLabel.AccessibleDescription = null;
            this.NumTimesRepeatLabel.AccessibleName = null;
            resources.ApplyResources(this.NumTimesRepeatLabel, "NumTimesRepeatLabel");
            this.NumTimesRepeatLabel.Font = null;
            this.NumTimesRepeatLabel.Name = "NumTimesRepeatLabel";
            // 
            // NumTimesRepeatTextBox
            // 
            this.NumTimesRepeatTextBox.AccessibleDescription = null;
            this.NumTimesRepeatTextBox.AccessibleName = null;
            resources.ApplyResources(this.NumTimesRepeatTextBox, "NumTimesRepeatTextBox");
            this.NumTimesRepeatTextBox.BackgroundImage = null;
            this.NumTimesRepeatTextBox.Font = null;
            this.NumTimesRepeatTextBox.KeepFocusWhenInvalid = false;
            this.NumTimesRepeatTextBox.Name = "NumTimesRepeatTextBox";
            this.NumTimesRepeatTextBox.OverrideParameterBounds = false;
            this.NumTimesRepeatTextBox.ParameterID = new ZenmeTro.ParameterID(0, 726, ZenmeTro.ParameterType.RealParameter);
            this.NumTimesRepeatTextBox.ParameterNumber = 726;
            this.NumTimesRepeatTextBox.PortNumber = 0;
            this.NumTimesRepeatTextBox.UserEngMaxValue = "0";
            this.NumTimesRepeatTextBox.UserEngMinValue = "0";
            this.NumTimesRepeatTextBox.UserInternalMaxValue = 0;
            this.NumTimesRepeatTextBox.UserInternalMinValue = 0;
            this.NumTimesRepeatTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // NextStepLabel
            // 
            this.NextStepLabel.AccessibleDescription = null;
            this.NextStepLabel.AccessibleName = null;
            resources.ApplyResources(this.NextStepLabel, "NextStepLabel");
            this.NextStepLabel.Font = null;
            this.NextStepLabel.Name = "NextStepLabel";
            // 
            // NextStepTextBox
            // 
            this.NextStepTextBox.AccessibleDescription = null;
            this.NextStepTextBox.AccessibleName = null;
            resources.ApplyResources(this.NextStepTextBox, "NextStepTextBox");
            this.NextStepTextBox.BackgroundImage = null;
            this.NextStepTextBox.Font = null;
            this.NextStepTextBox.KeepFocusWhenInvalid = false;
            this.NextStepTextBox.Name = "NextStepTextBox";
            this.NextStepTextBox.OverrideParameterBounds = false;
            this.NextStepTextBox.ParameterID = new ZenmeTro.ParameterID(0, 727, ZenmeTro.ParameterType.RealParameter);
            this.NextStepTextBox.ParameterNumber = 727;
            this.NextStepTextBox.PortNumber = 0;
            this.NextStepTextBox.UserEngMaxValue = "0";
            this.NextStepTextBox.UserEngMinValue = "0";
            this.NextStepTextBox.UserInternalMaxValue = 0;
            this.NextStepTextBox.UserInternalMinValue = 0;
            this.NextStepTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // AccelTimeLabel
            // 
            this.AccelTimeLabel.AccessibleDescription = null;
            this.AccelTimeLabel.AccessibleName = null;
            resources.ApplyResources(this.AccelTimeLabel, "AccelTimeLabel");
            this.AccelTimeLabel.Font = null;
            this.AccelTimeLabel.Name = "AccelTimeLabel";
            // 
            // AccelTimeTextBox
            // 
            this.AccelTimeTextBox.AccessibleDescription = null;
            this.AccelTimeTextBox.AccessibleName = null;
            resources.ApplyResources(this.AccelTimeTextBox, "AccelTimeTextBox");
            this.AccelTimeTextBox.BackgroundImage = null;
            this.AccelTimeTextBox.Font = null;
            this.AccelTimeTextBox.KeepFocusWhenInvalid = false;
            this.AccelTimeTextBox.Name = "AccelTimeTextBox";
            this.AccelTimeTextBox.OverrideParameterBounds = false;
            this.AccelTimeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 722, ZenmeTro.ParameterType.RealParameter);
            this.AccelTimeTextBox.ParameterNumber = 722;
            this.AccelTimeTextBox.PortNumber = 0;
            this.AccelTimeTextBox.UserEngMaxValue = "0";
            this.AccelTimeTextBox.UserEngMinValue = "0";
            this.AccelTimeTextBox.UserInternalMaxValue = 0;
            this.AccelTimeTextBox.UserInternalMinValue = 0;
            this.AccelTimeTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // DecelTimeLabel
            // 
            this.DecelTimeLabel.AccessibleDescription = null;
            this.DecelTimeLabel.AccessibleName = null;
            resources.ApplyResources(this.DecelTimeLabel, "DecelTimeLabel");
            this.DecelTimeLabel.Font = null;
            this.DecelTimeLabel.Name = "DecelTimeLabel";
            // 
            // DecelTimeTextBox
            // 
            this.DecelTimeTextBox.AccessibleDescription = null;
            this.DecelTimeTextBox.AccessibleName = null;
            resources.ApplyResources(this.DecelTimeTextBox, "DecelTimeTextBox");
            this.DecelTimeTextBox.BackgroundImage = null;
            this.DecelTimeTextBox.Font = null;
            this.DecelTimeTextBox.KeepFocusWhenInvalid = false;
            this.DecelTimeTextBox.Name = "DecelTimeTextBox";
            this.DecelTimeTextBox.OverrideParameterBounds = false;
            this.DecelTimeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 723, ZenmeTro.ParameterType.RealParameter);
            this.DecelTimeTextBox.ParameterNumber = 723;
            this.DecelTimeTextBox.PortNumber = 0;
            this.DecelTimeTextBox.UserEngMaxValue = "0";
            this.DecelTimeTextBox.UserEngMinValue = "0";
            this.DecelTimeTextBox.UserInternalMaxValue = 0;
            this.DecelTimeTextBox.UserInternalMinValue = 0;
            this.DecelTimeTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // AccelTimeUnitsLabel
            // 
            this.AccelTimeUnitsLabel.AccessibleDescription = null;
            this.AccelTimeUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.AccelTimeUnitsLabel, "AccelTimeUnitsLabel");
            this.AccelTimeUnitsLabel.Font = null;
            this.AccelTimeUnitsLabel.Name = "AccelTimeUnitsLabel";
            // 
            // DecelTimeUnitsLabel
            // 
            this.DecelTimeUnitsLabel.AccessibleDescription = null;
            this.DecelTimeUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.DecelTimeUnitsLabel, "DecelTimeUnitsLabel");
            this.DecelTimeUnitsLabel.Font = null;
            this.DecelTimeUnitsLabel.Name = "DecelTimeUnitsLabel";
            // 
            // StepSpeedLabel
            // 
            this.StepSpeedLabel.AccessibleDescription = null;
            this.StepSpeedLabel.AccessibleName = null;
            resources.ApplyResources(this.StepSpeedLabel, "StepSpeedLabel");
            this.StepSpeedLabel.Name = "StepSpeedLabel";
            // 
            // StepSpeedTextBox
            // 
            this.StepSpeedTextBox.AccessibleDescription = null;
            this.StepSpeedTextBox.AccessibleName = null;
            resources.ApplyResources(this.StepSpeedTextBox, "StepSpeedTextBox");
            this.StepSpeedTextBox.BackgroundImage = null;
            this.StepSpeedTextBox.Font = null;
            this.StepSpeedTextBox.KeepFocusWhenInvalid = false;
            this.StepSpeedTextBox.Name = "StepSpeedTextBox";
            this.StepSpeedTextBox.OverrideParameterBounds = false;
            this.StepSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 721, ZenmeTro.ParameterType.RealParameter);
            this.StepSpeedTextBox.ParameterNumber = 721;
            this.StepSpeedTextBox.PortNumber = 0;
            this.StepSpeedTextBox.UserEngMaxValue = "0";
            this.StepSpeedTextBox.UserEngMinValue = "0";
            this.StepSpeedTextBox.UserInternalMaxValue = 0;
            this.StepSpeedTextBox.UserInternalMinValue = 0;
            this.StepSpeedTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // StepSpeedUnitsLabel
            // 
            this.StepSpeedUnitsLabel.AccessibleDescription = null;
            this.StepSpeedUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.StepSpeedUnitsLabel, "StepSpeedUnitsLabel");
            this.StepSpeedUnitsLabel.Font = null;
            this.StepSpeedUnitsLabel.Name = "StepSpeedUnitsLabel";
            // 
            // ValueLabel
            // 
            this.ValueLabel.AccessibleDescription = null;
            this.ValueLabel.AccessibleName = null;
            resources.ApplyResources(this.ValueLabel, "ValueLabel");
            this.ValueLabel.Font = null;
            this.ValueLabel.Name = "ValueLabel";
            // 
            // ValueParamTextBox
            // 
            this.ValueParamTextBox.AccessibleDescription = null;
            this.ValueParamTextBox.AccessibleName = null;
            resources.ApplyResources(this.ValueParamTextBox, "ValueParamTextBox");
            this.ValueParamTextBox.BackgroundImage = null;
            this.ValueParamTextBox.Font = null;
            this.ValueParamTextBox.KeepFocusWhenInvalid = false;
            this.ValueParamTextBox.Name = "ValueParamTextBox";
            this.ValueParamTextBox.OverrideParameterBounds = false;
            this.ValueParamTextBox.ParameterID = new ZenmeTro.ParameterID(0, 724, ZenmeTro.ParameterType.RealParameter);
            this.ValueParamTextBox.ParameterNumber = 724;
            this.ValueParamTextBox.PortNumber = 0;
            this.ValueParamTextBox.UserEngMaxValue = "0";
            this.ValueParamTextBox.UserEngMinValue = "0";
            this.ValueParamTextBox.UserInternalMaxValue = 0;
            this.ValueParamTextBox.UserInternalMinValue = 0;
            // 
            // ValueUnitsLabel
            // 
            this.ValueUnitsLabel.AccessibleDescription = null;
            this.ValueUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.ValueUnitsLabel, "ValueUnitsLabel");
            this.ValueUnitsLabel.Font = null;
            this.ValueUnitsLabel.Name = "ValueUnitsLabel";
            // 
            // ValueComboBox
            // 
            this.ValueComboBox.AccessibleDescription = null;
            this.ValueComboBox.AccessibleName = null;
            resources.ApplyResources(this.ValueComboBox, "ValueComboBox");
            this.ValueComboBox.BackgroundImage = null;
            this.ValueComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ValueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ValueComboBox.Font = null;
            this.ValueComboBox.FormattingEnabled = true;
            this.ValueComboBox.Items.AddRange(new object[] {
            resources.GetString("ValueComboBox.Items"),
            resources.GetString("ValueComboBox.Items1"),
            resources.GetString("ValueComboBox.Items2"),
            resources.GetString("ValueComboBox.Items3"),
            resources.GetString("ValueComboBox.Items4"),
            resources.GetString("ValueComboBox.Items5")});
            this.ValueComboBox.Name = "ValueComboBox";
            this.ValueComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ValueComboBox_DrawItem);
            this.ValueComboBox.SelectedIndexChanged += new System.EventHandler(this.Value_UserUpdate);
            this.ValueComboBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // ValueTextBox
            // 
            this.ValueTextBox.AccessibleDescription = null;
            this.ValueTextBox.AccessibleName = null;
            resources.ApplyResources(this.ValueTextBox, "ValueTextBox");
            this.ValueTextBox.BackgroundImage = null;
            this.ValueTextBox.Font = null;
            this.ValueTextBox.Name = "ValueTextBox";
            this.ValueTextBox.TextChanged += new System.EventHandler(this.ValueTextBox_TextChanged);
            this.ValueTextBox.Validated += new System.EventHandler(this.Value_UserUpdate);
            this.ValueTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // DwellLabel
            // 
            this.DwellLabel.AccessibleDescription = null;
            this.DwellLabel.AccessibleName = null;
            resources.ApplyResources(this.DwellLabel, "DwellLabel");
            this.DwellLabel.Font = null;
            this.DwellLabel.Name = "DwellLabel";
            // 
            // DwellTextBox
            // 
            this.DwellTextBox.AccessibleDescription = null;
            this.DwellTextBox.AccessibleName = null;
            resources.ApplyResources(this.DwellTextBox, "DwellTextBox");
            this.DwellTextBox.BackgroundImage = null;
            this.DwellTextBox.Font = null;
            this.DwellTextBox.KeepFocusWhenInvalid = false;
            this.DwellTextBox.Name = "DwellTextBox";
            this.DwellTextBox.OverrideParameterBounds = false;
            this.DwellTextBox.ParameterID = new ZenmeTro.ParameterID(0, 725, ZenmeTro.ParameterType.RealParameter);
            this.DwellTextBox.ParameterNumber = 725;
            this.DwellTextBox.PortNumber = 0;
            this.DwellTextBox.UserEngMaxValue = "0";
            this.DwellTextBox.UserEngMinValue = "0";
            this.DwellTextBox.UserInternalMaxValue = 0;
            this.DwellTextBox.UserInternalMinValue = 0;
            this.DwellTextBox.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // DwellUnitsLabel
            // 
            this.DwellUnitsLabel.AccessibleDescription = null;
            this.DwellUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.DwellUnitsLabel, "DwellUnitsLabel");
            this.DwellUnitsLabel.Font = null;
            this.DwellUnitsLabel.Name = "DwellUnitsLabel";
            // 
            // ValueTransitionWhen
            // 
            this.ValueTransitionWhen.AccessibleDescription = null;
            this.ValueTransitionWhen.AccessibleName = null;
            resources.ApplyResources(this.ValueTransitionWhen, "ValueTransitionWhen");
            this.ValueTransitionWhen.Font = null;
            this.ValueTransitionWhen.Name = "ValueTransitionWhen";
            // 
            // ValuePosCompareRadioButton
            // 
            this.ValuePosCompareRadioButton.AccessibleDescription = null;
            this.ValuePosCompareRadioButton.AccessibleName = null;
            resources.ApplyResources(this.ValuePosCompareRadioButton, "ValuePosCompareRadioButton");
            this.ValuePosCompareRadioButton.BackgroundImage = null;
            this.ValuePosCompareRadioButton.Checked = true;
            this.ValuePosCompareRadioButton.Font = null;
            this.ValuePosCompareRadioButton.Name = "ValuePosCompareRadioButton";
            this.ValuePosCompareRadioButton.TabStop = true;
            this.ValuePosCompareRadioButton.UseVisualStyleBackColor = true;
            this.ValuePosCompareRadioButton.Enter += new System.EventHandler(this.ControlFocusEnter);
            this.ValuePosCompareRadioButton.CheckedChanged += new System.EventHandler(this.Value_UserUpdate);
            // 
            // ValueNegCompareRadioButton
            // 
            this.ValueNegCompareRadioButton.AccessibleDescription = null;
            this.ValueNegCompareRadioButton.AccessibleName = null;
            resources.ApplyResources(this.ValueNegCompareRadioButton, "ValueNegCompareRadioButton");
            this.ValueNegCompareRadioButton.BackgroundImage = null;
            this.ValueNegCompareRadioButton.Font = null;
            this.ValueNegCompareRadioButton.Name = "ValueNegCompareRadioButton";
            this.ValueNegCompareRadioButton.UseVisualStyleBackColor = true;
            this.ValueNegCompareRadioButton.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // GraphsTabControl
            // 
            this.GraphsTabControl.AccessibleDescription = null;
            this.GraphsTabControl.AccessibleName = null;
            resources.ApplyResources(this.GraphsTabControl, "GraphsTabControl");
            this.GraphsTabControl.BackgroundImage = null;
            this.GraphsTabControl.Controls.Add(this.StepsTabPage);
            this.GraphsTabControl.Controls.Add(this.VelocityTabPage);
            this.GraphsTabControl.Controls.Add(this.PositionTabPage);
            this.GraphsTabControl.Font = null;
            this.GraphsTabControl.Name = "GraphsTabControl";
            this.GraphsTabControl.SelectedIndex = 0;
            this.GraphsTabControl.Enter += new System.EventHandler(this.ControlFocusEnter);
            this.GraphsTabControl.SelectedIndexChanged += new System.EventHandler(this.GraphsTabControl_SelectedIndexChanged);
            // 
            // StepsTabPage
            // 
            this.StepsTabPage.AccessibleDescription = null;
            this.StepsTabPage.AccessibleName = null;
            resources.ApplyResources(this.StepsTabPage, "StepsTabPage");
            this.StepsTabPage.BackgroundImage = null;
            this.StepsTabPage.Font = null;
            this.StepsTabPage.Name = "StepsTabPage";
            this.StepsTabPage.UseVisualStyleBackColor = true;
            // 
            // VelocityTabPage
            // 
            this.VelocityTabPage.AccessibleDescription = null;
            this.VelocityTabPage.AccessibleName = null;
            resources.ApplyResources(this.VelocityTabPage, "VelocityTabPage");
            this.VelocityTabPage.BackgroundImage = null;
            this.VelocityTabPage.Controls.Add(this.VelocityGraphControl);
            this.VelocityTabPage.Font = null;
            this.VelocityTabPage.Name = "VelocityTabPage";
            this.VelocityTabPage.UseVisualStyleBackColor = true;
            // 
            // VelocityGraphControl
            // 
            this.VelocityGraphControl.AccessibleDescription = null;
            this.VelocityGraphControl.AccessibleName = null;
            resources.ApplyResources(this.VelocityGraphControl, "VelocityGraphControl");
            this.VelocityGraphControl.BackColor = System.Drawing.Color.White;
            this.VelocityGraphControl.BackgroundImage = null;
            this.VelocityGraphControl.CurrentStep = 0;
            this.VelocityGraphControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.VelocityGraphControl.Font = null;
            this.VelocityGraphControl.MinStepInfoWidth = 0;
            this.VelocityGraphControl.Name = "VelocityGraphControl";
            this.VelocityGraphControl.Override_X_Max_Global = float.NaN;
            this.VelocityGraphControl.Override_X_Max_View = float.NaN;
            this.VelocityGraphControl.Override_X_Min_Global = float.NaN;
            this.VelocityGraphControl.Override_X_Min_View = float.NaN;
            this.VelocityGraphControl.Override_Y_Max_Global = float.NaN;
            this.VelocityGraphControl.Override_Y_Max_View = float.NaN;
            this.VelocityGraphControl.Override_Y_Min_Global = float.NaN;
            this.VelocityGraphControl.Override_Y_Min_View = float.NaN;
            this.VelocityGraphControl.ShowNon0Y_Values = true;
            this.VelocityGraphControl.ShowToolTip_Drag = false;
            this.VelocityGraphControl.ShowToolTip_XY = false;
            this.VelocityGraphControl.Starting_Y_Value = 0;
            this.VelocityGraphControl.StartingTime = 0;
            this.VelocityGraphControl.X_DigPostDec_Disp = 2;
            this.VelocityGraphControl.X_SigDig_Disp = 4;
            this.VelocityGraphControl.X_SigDig_Drag = 2;
            this.VelocityGraphControl.Y_DigPostDec_Disp = 2;
            this.VelocityGraphControl.Y_SigDig_Disp = 4;
            this.VelocityGraphControl.Y_ChangeEvent += new RADrvWizardControls.Y_ChangeEventHandler(this.VelocityGraphControl_Y_ChangeEvent);
            this.VelocityGraphControl.StepChangeEvent += new RADrvWizardControls.StepChangeEventHandler(this.VelocityGraphControl_StepChangeEvent);
            this.VelocityGraphControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VelocityGraphControl_MouseDown);
            this.VelocityGraphControl.TimeChangeEvent += new RADrvWizardControls.TimeChangeEventHandler(this.VelocityGraphControl_TimeChangeEvent);
            this.VelocityGraphControl.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // PositionTabPage
            // 
            this.PositionTabPage.AccessibleDescription = null;
            this.PositionTabPage.AccessibleName = null;
            resources.ApplyResources(this.PositionTabPage, "PositionTabPage");
            this.PositionTabPage.BackgroundImage = null;
            this.PositionTabPage.Controls.Add(this.PositionGraphControl);
            this.PositionTabPage.Font = null;
            this.PositionTabPage.Name = "PositionTabPage";
            this.PositionTabPage.UseVisualStyleBackColor = true;
            // 
            // PositionGraphControl
            // 
            this.PositionGraphControl.AccessibleDescription = null;
            this.PositionGraphControl.AccessibleName = null;
            resources.ApplyResources(this.PositionGraphControl, "PositionGraphControl");
            this.PositionGraphControl.BackColor = System.Drawing.Color.White;
            this.PositionGraphControl.BackgroundImage = null;
            this.PositionGraphControl.CurrentStep = 0;
            this.PositionGraphControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.PositionGraphControl.Font = null;
            this.PositionGraphControl.MinStepInfoWidth = 0;
            this.PositionGraphControl.Name = "PositionGraphControl";
            this.PositionGraphControl.Override_X_Max_Global = float.NaN;
            this.PositionGraphControl.Override_X_Max_View = float.NaN;
            this.PositionGraphControl.Override_X_Min_Global = float.NaN;
            this.PositionGraphControl.Override_X_Min_View = float.NaN;
            this.PositionGraphControl.Override_Y_Max_Global = float.NaN;
            this.PositionGraphControl.Override_Y_Max_View = float.NaN;
            this.PositionGraphControl.Override_Y_Min_Global = float.NaN;
            this.PositionGraphControl.Override_Y_Min_View = float.NaN;
            this.PositionGraphControl.ShowNon0Y_Values = true;
            this.PositionGraphControl.ShowToolTip_Drag = false;
            this.PositionGraphControl.ShowToolTip_XY = false;
            this.PositionGraphControl.Starting_Y_Value = 0;
            this.PositionGraphControl.StartingTime = 0;
            this.PositionGraphControl.X_DigPostDec_Disp = 2;
            this.PositionGraphControl.X_SigDig_Disp = 4;
            this.PositionGraphControl.Y_DigPostDec_Disp = 2;
            this.PositionGraphControl.Y_SigDig_Disp = 4;
            this.PositionGraphControl.Y_ChangeEvent += new RADrvWizardControls.Y_ChangeEventHandler(this.PositionGraphControl_Y_ChangeEvent);
            this.PositionGraphControl.StepChangeEvent += new RADrvWizardControls.StepChangeEventHandler(this.PositionGraphControl_StepChangeEvent);
            this.PositionGraphControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PositionGraphControl_MouseDown);
            this.PositionGraphControl.TimeChangeEvent += new RADrvWizardControls.TimeChangeEventHandler(this.PositionGraphControl_TimeChangeEvent);
            this.PositionGraphControl.Enter += new System.EventHandler(this.ControlFocusEnter);
            // 
            // splitContainer1
            // 
            this.splitContainer1.AccessibleDescription = null;
            this.splitContainer1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackgroundImage = null;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Font = null;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AccessibleDescription = null;
            this.splitContainer1.Panel1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.BackgroundImage = null;
            this.splitContainer1.Panel1.Controls.Add(this.StepTypeLabel);
            this.splitContainer1.Panel1.Controls.Add(this.NumTimesRepeatLabel);
            this.splitContainer1.Panel1.Controls.Add(this.TitleLabel);
            this.splitContainer1.Panel1.Controls.Add(this.ValueNegCompareRadioButton);
            this.splitContainer1.Panel1.Controls.Add(this.NextStepTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.NextStepLabel);
            this.splitContainer1.Panel1.Controls.Add(this.AccelTimeTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValuePosCompareRadioButton);
            this.splitContainer1.Panel1.Controls.Add(this.DwellTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValueTransitionWhen);
            this.splitContainer1.Panel1.Controls.Add(this.StepSpeedTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValueTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.NumTimesRepeatTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.DwellLabel);
            this.splitContainer1.Panel1.Controls.Add(this.DecelTimeTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValueComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValueLabel);
            this.splitContainer1.Panel1.Controls.Add(this.StepTypeComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.ValueParamTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.DwellUnitsLabel);
            this.splitContainer1.Panel1.Controls.Add(this.StepTypeTitleLabel);
            this.splitContainer1.Panel1.Controls.Add(this.AccelTimeLabel);
            this.splitContainer1.Panel1.Controls.Add(this.AccelTimeUnitsLabel);
            this.splitContainer1.Panel1.Controls.Add(this.ValueUnitsLabel);
            this.splitContainer1.Panel1.Controls.Add(this.DecelTimeLabel);
            this.splitContainer1.Panel1.Controls.Add(this.ShowStepTypeDetailButton);
            this.splitContainer1.Panel1.Controls.Add(this.StepSpeedUnitsLabel);
            this.splitContainer1.Panel1.Controls.Add(this.DecelTimeUnitsLabel);
            this.splitContainer1.Panel1.Controls.Add(this.StepSpeedLabel);
            this.splitContainer1.Panel1.Font = null;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AccessibleDescription = null;
            this.splitContainer1.Panel2.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.BackgroundImage = null;
            this.splitContainer1.Panel2.Controls.Add(this.GraphsTabControl);
            this.splitContainer1.Panel2.Font = null;
            // 
            // PF700VC_Step_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.splitContainer1);
            this.Font = null;
            this.Name = "PF700VC_Step_Page";
            this.Leave += new System.EventHandler(this.PageLeaveFocus);
            this.GraphsTabControl.ResumeLayout(false);
            this.VelocityTabPage.ResumeLayout(false);
            this.PositionTabPage.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container, disposed in Dispose; null unless the designer adds components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label TitleLabel;
        /// <summary>
        /// Step type parameter, 720 for step 1 plus ten per step; owner drawn so the title and
        /// description can follow the highlighted item.
        /// </summary>
        private ParameterComboBox StepTypeComboBox;
        protected System.Windows.Forms.Label StepTypeLabel;
        private System.Windows.Forms.Label StepTypeTitleLabel;
        private System.Windows.Forms.Button ShowStepTypeDetailButton;
        protected System.Windows.Forms.Label NumTimesRepeatLabel;
        /// <summary>
        /// Repeat count box, enabled only for step types that use the batch parameter.
        /// </summary>
        private ParameterTextBox NumTimesRepeatTextBox;
        protected System.Windows.Forms.Label NextStepLabel;
        private ParameterTextBox NextStepTextBox;
        protected System.Windows.Forms.Label AccelTimeLabel;
        private ParameterTextBox AccelTimeTextBox;
        protected System.Windows.Forms.Label DecelTimeLabel;
        private ParameterTextBox DecelTimeTextBox;
        protected System.Windows.Forms.Label AccelTimeUnitsLabel;
        protected System.Windows.Forms.Label DecelTimeUnitsLabel;
        protected System.Windows.Forms.Label StepSpeedLabel;
        /// <summary>
        /// Speed parameter whose bounds and units are set in UpdateStepSpeedMinMax and
        /// UpdateStepSpeedUnits rather than taken from the parameter.
        /// </summary>
        private ParameterTextBox StepSpeedTextBox;
        protected System.Windows.Forms.Label StepSpeedUnitsLabel;
        protected System.Windows.Forms.Label ValueLabel;
        /// <summary>
        /// Holds the value parameter itself. Users edit it through ValueTextBox or ValueComboBox,
        /// whose contents the value processing methods convert to and from it.
        /// </summary>
        private ParameterTextBox ValueParamTextBox;
        protected System.Windows.Forms.Label ValueUnitsLabel;
        /// <summary>
        /// Six fixed entries for input numbers 1 to 6; the selected index is the input number minus
        /// one.
        /// </summary>
        private System.Windows.Forms.ComboBox ValueComboBox;
        /// <summary>
        /// Plain text box, not a parameter control; its text reaches the parameter on Validated, or
        /// on every change while it shows an error.
        /// </summary>
        private System.Windows.Forms.TextBox ValueTextBox;
        protected System.Windows.Forms.Label DwellLabel;
        /// <summary>
        /// Dwell parameter whose label, units and bounds change with the step type in
        /// UpdateDwellEnabled_Name.
        /// </summary>
        private ParameterTextBox DwellTextBox;
        protected System.Windows.Forms.Label DwellUnitsLabel;
        protected System.Windows.Forms.Label ValueTransitionWhen;
        /// <summary>
        /// The positive and negative compare buttons carry the sign of a parameter level value;
        /// only the positive one has a CheckedChanged handler.
        /// </summary>
        private System.Windows.Forms.RadioButton ValuePosCompareRadioButton;
        private System.Windows.Forms.RadioButton ValueNegCompareRadioButton;
        /// <summary>
        /// Holds the Steps, Velocity and Position tabs; StepTypeValueChangeEvent detaches and
        /// reattaches the Position tab.
        /// </summary>
        private System.Windows.Forms.TabControl GraphsTabControl;
        /// <summary>
        /// Empty at design time; OnPageShow moves the wizard's shared steps graph into it.
        /// </summary>
        private System.Windows.Forms.TabPage StepsTabPage;
        private System.Windows.Forms.TabPage VelocityTabPage;
        /// <summary>
        /// Six-segment velocity graph; its segment numbers minus one index m_VelGraphDragable.
        /// </summary>
        private GraphControl VelocityGraphControl;
        private System.Windows.Forms.TabPage PositionTabPage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Six-segment position graph; its segment numbers minus one index m_PosGraphDragable.
        /// </summary>
        private GraphControl PositionGraphControl;
    }
}
