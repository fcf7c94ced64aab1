using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RADrvWizardControls;
using StartupWizardControls;

namespace PF755ProfileWizard
{
    /// <summary>
    /// Wizard page for one of the sixteen profile steps. Step n edits the ten parameters from
    /// P1230 + 10 * (n - 1): type, velocity, accel, decel, value, dwell, batch, next step, action
    /// and digital input. Only the fields that the step's type and action use are enabled; the
    /// step's errors and notices (StepInfo) are shown beside the fields. The page shows the
    /// wizard's graph of all steps, and the step's own velocity and position graphs, whose parts
    /// can be dragged to change the ramps, the hold time, the dwell and the velocity.
    /// </summary>
    public class PF755_Step_Page : WizardPage
    {
        /// <summary>Wizard page index of step 1; the page of step n is Step1Page + n - 1.</summary>
        public const int Step1Page = 2;

        /// <summary>The step's number, from 1.</summary>
        public int m_nStep;

        /// <summary>The step's information; set once the wizard has built its steps.</summary>
        public StepInfo m_StepInfo;

        private PF755_ProfileWizard m_ProfileWizard;
        private readonly DescriptionForm m_StepTypeDescription = new DescriptionForm();
        private bool m_bHooked;

        private Label TitleLabel, StepTypeTitleLabel;
        private Button ShowStepTypeDetailButton;
        private ParameterComboBox StepTypeComboBox, StepActionComboBox;
        private ParameterTextBox StepSpeedTextBox, AccelTimeTextBox, DecelTimeTextBox, ValueTextBox, DwellTextBox, NumTimesRepeatTextBox, NextStepTextBox, DigInTextBox;
        private Label StepTypeLabel, StepActionLabel, StepSpeedLabel, AccelTimeLabel, DecelTimeLabel, ValueLabel, DwellLabel, NumTimesRepeatLabel, NextStepLabel, DigInLabel;
        private Label StepSpeedUnitsLabel, AccelTimeUnitsLabel, DecelTimeUnitsLabel, ValueUnitsLabel, DwellUnitsLabel;
        private TabControl GraphsTabControl;
        private TabPage StepsTabPage, VelocityTabPage, PositionTabPage;
        private GraphControl VelocityGraphControl, PositionGraphControl;

        public PF755_Step_Page()
            : this(1)
        {
        }

        /// <param name="nStep">step number, starting at 1</param>
        public PF755_Step_Page(int nStep)
        {
            m_nStep = nStep;
            InitializeComponent();

            int offset = StepInfo.StepParamSeperation * (m_nStep - 1);
            foreach (IParameterControl control in ParameterControls())
                control.ParameterNumber += offset;

            string stringStepNum = string.Format(My.Resources.PF755_Step_Page2.StepNum, m_nStep);
            TreeItemText = stringStepNum;
            TitleLabel.Text = stringStepNum;
        }

        private IParameterControl[] ParameterControls()
        {
            return new IParameterControl[] { StepTypeComboBox, StepSpeedTextBox, AccelTimeTextBox, DecelTimeTextBox, ValueTextBox,
                DwellTextBox, NumTimesRepeatTextBox, NextStepTextBox, StepActionComboBox, DigInTextBox };
        }

        private Label[] ParameterLabels()
        {
            return new Label[] { StepTypeLabel, StepSpeedLabel, AccelTimeLabel, DecelTimeLabel, ValueLabel,
                DwellLabel, NumTimesRepeatLabel, NextStepLabel, StepActionLabel, DigInLabel };
        }

        /// <summary>Takes the step's information from the wizard once the wizard has built it.</summary>
        private bool BindStep()
        {
            if (m_StepInfo != null) return true;
            m_ProfileWizard = Wizard as PF755_ProfileWizard;
            if (m_ProfileWizard == null || m_ProfileWizard.StepsInformation == null) return false;
            m_StepInfo = m_ProfileWizard.StepsInformation.Steps[m_nStep - 1];
            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both graphs show six parts: the previous step, this step's ramp up, hold, ramp down
            // and dwell, and the next step. The outer two move to those steps' pages.
            foreach (GraphControl graph in new[] { VelocityGraphControl, PositionGraphControl })
            {
                graph.NumberOfSteps = 6;
                graph.SetStepTitle(0, My.Resources.PF755_Step_Page2.VelocityGraph_Prev);
                graph.SetStepTitle(1, My.Resources.PF755_Step_Page2.VelocityGraph_RampUp);
                graph.SetStepTitle(2, My.Resources.PF755_Step_Page2.VelocityGraph_HoldToNext);
                graph.SetStepTitle(3, My.Resources.PF755_Step_Page2.VelocityGraph_RampDown);
                graph.SetStepTitle(4, My.Resources.PF755_Step_Page2.VelocityGraph_Dwell);
                graph.SetStepTitle(5, My.Resources.PF755_Step_Page2.VelocityGraph_Next);
            }

            if (DesignMode || !BindStep())
                return;

            // Each label reads its parameter's name; label and box carry "[Pn - name]" as a tip.
            IParameterControl[] controls = ParameterControls();
            Label[] labels = ParameterLabels();
            for (int i = 0; i < controls.Length; i++)
            {
                string name = (Wizard.GetCachedParameter(controls[i].PortNumber, controls[i].ParameterNumber).pi.strName ?? "").Trim();
                labels[i].Text = name;
                Wizard.WizardToolTip.SetToolTip(labels[i], "[P" + controls[i].ParameterNumber + " - " + name + "]");
            }

            if (!m_bHooked)
            {
                m_bHooked = true;
                m_StepInfo.ErrorIconUpdateEvent += m_StepInfo_ErrorIconUpdateEvent;
                m_StepInfo.StepGraphPointsUpdated += m_StepInfo_StepGraphPointsUpdated;
                Wizard.GetCachedParameter(StepTypeComboBox.PortNumber, StepTypeComboBox.ParameterNumber).ParameterValueChangeEvent += StepTypeValueChangeEvent;
                Wizard.GetCachedParameter(StepActionComboBox.PortNumber, StepActionComboBox.ParameterNumber).ParameterValueChangeEvent += StepTypeValueChangeEvent;
                m_ProfileWizard.StepsInformation.PositioningAllowed_Change += PositioningAllowed_Changed;
                Wizard.Move += Wizard_Move;
            }

            StepTypeValueChangeEvent(null, null);
            UpdateGraphs();
            m_StepInfo_ErrorIconUpdateEvent(null, new ErrorIconUpdateEventArgs(m_StepInfo.ErrorStrings));
            PositioningAllowed_Changed(null, null);
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            if (!BindStep()) return;
            // The wizard has one graph of all steps: each step page shows it on its Steps tab.
            m_ProfileWizard.StepsGraph.Parent = StepsTabPage;
            m_ProfileWizard.StepsGraph.CurrentStep = m_ProfileWizard.StepsInformation.GetExecutionIndex(m_StepInfo);
            StepTypeComboBox.Focus();
        }

        public override void OnPageUnshow()
        {
            m_StepTypeDescription.Visible = false;
            base.OnPageUnshow();
        }

        public override bool IsPageLegal()
        {
            // Both run: the fields' own checks and the step's errors.
            return base.IsPageLegal() & !Wizard.WizardErrorProvider.DoesPageHaveError(this);
        }

        public override void RefreshPageParameters()
        {
            base.RefreshPageParameters();
            if (BindStep()) StepTypeValueChangeEvent(null, null);
        }

        #region Step type and action

        /// <summary>Enables the fields that the step's type and action use, and sets the value and
        /// dwell labels, the units and the description.</summary>
        private void StepTypeValueChangeEvent(object sender, ParameterValueEventArgs e)
        {
            StepTypeEnums type = m_StepInfo.StepType;
            StepActionEnums action = m_StepInfo.StepAction;

            if (m_StepInfo.PositioningUsed)
            {
                if (!GraphsTabControl.TabPages.Contains(PositionTabPage)) GraphsTabControl.TabPages.Add(PositionTabPage);
            }
            else if (GraphsTabControl.TabPages.Contains(PositionTabPage))
                GraphsTabControl.TabPages.Remove(PositionTabPage);

            SetUsed(StepSpeedTextBox, StepParamEnums.Velocity);
            SetUsed(AccelTimeTextBox, StepParamEnums.AccelTime);
            SetUsed(DecelTimeTextBox, StepParamEnums.DecelTime);
            SetUsed(ValueTextBox, StepParamEnums.Value);
            SetUsed(DwellTextBox, StepParamEnums.Dwell);
            SetUsed(NumTimesRepeatTextBox, StepParamEnums.Batch);
            SetUsed(NextStepTextBox, StepParamEnums.Next);
            SetUsed(DigInTextBox, StepParamEnums.Dig_In);

            string speedUnits = SpeedUnitsText();
            StepSpeedUnitsLabel.Text = speedUnits;
            AccelTimeUnitsLabel.Text = DecelTimeUnitsLabel.Text = My.Resources.PF755_Step_Page2.P_Second;

            // The value is a time for a speed step that runs for a time, a parameter number to
            // compare for a parameter blend, else a position.
            bool paramBlend = action == StepActionEnums.Param_Blend;
            if (type == StepTypeEnums.Speed && paramBlend)
            {
                ValueLabel.Text = My.Resources.PF755_Step_Page2.P1234_CompParam1;
                ValueUnitsLabel.Text = My.Resources.PF755_Step_Page2.P_None;
            }
            else if (type == StepTypeEnums.Speed && action != StepActionEnums.Psn_Blend)
            {
                ValueLabel.Text = My.Resources.PF755_Step_Page2.P1234_Time;
                ValueUnitsLabel.Text = My.Resources.PF755_Step_Page2.P_Second;
            }
            else
            {
                ValueLabel.Text = My.Resources.PF755_Step_Page2.P1234_Position;
                ValueUnitsLabel.Text = My.Resources.PF755_Step_Page2.P_Unit;
            }
            DwellLabel.Text = paramBlend ? My.Resources.PF755_Step_Page2.P1235_CompParam2 : My.Resources.PF755_Step_Page2.P1235_Dwell;
            DwellUnitsLabel.Text = paramBlend ? My.Resources.PF755_Step_Page2.P_None : My.Resources.PF755_Step_Page2.P_Second;

            StepTypeTitleLabel.Text = string.Format(TypePrefix(type), ActionTitle(action));
            m_StepTypeDescription.Text = MainText(type, action);

            // Hold parts that end on an input or a compare last no fixed time.
            bool waits = action == StepActionEnums.Wait_DigIn || action == StepActionEnums.DigIn_Blend || paramBlend;
            for (int i = 0; i <= 5; i++)
                VelocityGraphControl.SetStepTimeIndependant(i, waits && i == (int)StepInfo.IntraStepParts.HoldToNext);
        }

        private void SetUsed(ParameterTextBox box, StepParamEnums parameter)
        {
            box.Enabled = AllStepsInformation.IsParameterUsed(m_StepInfo.StepType, m_StepInfo.StepAction, parameter);
            if (box.Enabled) box.IsValid();
            else Wizard.WizardErrorProvider.SetError(box, "");
        }

        private string SpeedUnitsText()
        {
            return m_ProfileWizard.StepsInformation.SpeedUnits == SpeedUnitsTypes.Hz ?
                My.Resources.PF755_Step_Page2.P300_Hz : My.Resources.PF755_Step_Page2.P300_RPM;
        }

        private static string TypePrefix(StepTypeEnums type)
        {
            switch (type)
            {
                case StepTypeEnums.Position_Abs: return My.Resources.PF755_Step_Page2.Type_PsnAbs_Pre;
                case StepTypeEnums.Position_Incr: return My.Resources.PF755_Step_Page2.Type_PsnIncr_Pre;
                default: return My.Resources.PF755_Step_Page2.Type_Vel_Pre;
            }
        }

        private static string ActionTitle(StepActionEnums action)
        {
            switch (action)
            {
                case StepActionEnums.End: return My.Resources.PF755_Step_Page2.Action_End_Title;
                case StepActionEnums.Step_To_Next: return My.Resources.PF755_Step_Page2.Action_StepToNext_Title;
                case StepActionEnums.Psn_Blend: return My.Resources.PF755_Step_Page2.Action_PsnBlend_Title;
                case StepActionEnums.Time_Blend: return My.Resources.PF755_Step_Page2.Action_TimeBlend_Title;
                case StepActionEnums.Param_Blend: return My.Resources.PF755_Step_Page2.Action_ParamBlend_Title;
                case StepActionEnums.DigIn_Blend: return My.Resources.PF755_Step_Page2.Action_DigInBlend_Title;
                default: return My.Resources.PF755_Step_Page2.Action_WaitDigIn_Title;
            }
        }

        /// <summary>The description of the type and action: resource Type{type}_Action{action}_MainText,
        /// empty where the pair has none.</summary>
        private static string MainText(StepTypeEnums type, StepActionEnums action)
        {
            string typeName = type == StepTypeEnums.Position_Abs ? "PsnAbs" : type == StepTypeEnums.Position_Incr ? "PsnIncr" : "Speed";
            return My.Resources.PF755_Step_Page2.ResourceManager.GetString("Type" + typeName + "_Action" + action.ToString().Replace("_", "") + "_MainText") ?? "";
        }

        /// <summary>Without positioning, the position step types leave the list; with it, the list
        /// holds all types again.</summary>
        private void PositioningAllowed_Changed(object sender, EventArgs e)
        {
            if (m_ProfileWizard.StepsInformation.PositioningAllowed)
                StepTypeComboBox.LoadParameterComboBox();
            else
            {
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Position_Abs);
                StepTypeComboBox.RemoveEnum((int)StepTypeEnums.Position_Incr);
            }
            IsPageLegal();
        }

        private void ShowStepTypeDetailButton_Click(object sender, EventArgs e)
        {
            if (m_StepTypeDescription.Visible)
                m_StepTypeDescription.Visible = false;
            else
            {
                MoveShowStepType();
                m_StepTypeDescription.Show(Wizard);
            }
        }

        private void Wizard_Move(object sender, EventArgs e)
        {
            if (m_StepTypeDescription.Visible)
                MoveShowStepType();
        }

        /// <summary>Places the description just below its button.</summary>
        private void MoveShowStepType()
        {
            Point point = ShowStepTypeDetailButton.PointToScreen(new Point(0, ShowStepTypeDetailButton.Height));
            m_StepTypeDescription.Location = point;
        }

        #endregion

        #region Errors

        /// <summary>Shows the step's errors beside its fields (a field's own limits come first) and
        /// its notices where the field shows no error.</summary>
        private void m_StepInfo_ErrorIconUpdateEvent(object sender, ErrorIconUpdateEventArgs e)
        {
            ReloadFieldsFromCache();
            foreach (KeyValuePair<StepInfo.ErrorIconUpdateKey, string> error in new List<KeyValuePair<StepInfo.ErrorIconUpdateKey, string>>(e.Errors))
            {
                Control control = ControlFor(error.Key);
                if (control == null) continue;
                string text = error.Value ?? "";
                if (error.Key >= StepInfo.ErrorIconUpdateKey.StepTypeError)
                {
                    ParameterTextBox box = control as ParameterTextBox;
                    if (box != null) box.AuxiliaryError = text;
                    else Wizard.WizardErrorProvider.SetError(control, text);
                }
                else if (string.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(control)) || text.Length == 0)
                    Wizard.WizardInfoProvider.SetError(control, text);
                else
                    Wizard.WizardInfoProvider.SetError(control, "");
            }
        }

        private Control ControlFor(StepInfo.ErrorIconUpdateKey key)
        {
            switch (key)
            {
                case StepInfo.ErrorIconUpdateKey.StepTypeInfo:
                case StepInfo.ErrorIconUpdateKey.StepTypeError: return StepTypeComboBox;
                case StepInfo.ErrorIconUpdateKey.VelocityInfo:
                case StepInfo.ErrorIconUpdateKey.VelocityError: return StepSpeedTextBox;
                case StepInfo.ErrorIconUpdateKey.AccelTimeInfo:
                case StepInfo.ErrorIconUpdateKey.AccelTimeError: return AccelTimeTextBox;
                case StepInfo.ErrorIconUpdateKey.DecelTimeInfo:
                case StepInfo.ErrorIconUpdateKey.DecelTimeError: return DecelTimeTextBox;
                case StepInfo.ErrorIconUpdateKey.ValueInfo:
                case StepInfo.ErrorIconUpdateKey.ValueError: return m_StepInfo.StepAction == StepActionEnums.Wait_DigIn || m_StepInfo.StepAction == StepActionEnums.DigIn_Blend ? (Control)DigInTextBox : ValueTextBox;
                case StepInfo.ErrorIconUpdateKey.DwellInfo:
                case StepInfo.ErrorIconUpdateKey.DwellError: return DwellTextBox;
                case StepInfo.ErrorIconUpdateKey.BatchInfo:
                case StepInfo.ErrorIconUpdateKey.BatchError: return NumTimesRepeatTextBox;
                case StepInfo.ErrorIconUpdateKey.NextStepInfo:
                case StepInfo.ErrorIconUpdateKey.NextStepError: return NextStepTextBox;
                case StepInfo.ErrorIconUpdateKey.StepActionInfo:
                case StepInfo.ErrorIconUpdateKey.StepActionError: return StepActionComboBox;
            }
            return null;
        }

        /// <summary>Shows the cached values in the fields that the graphs changed; a field that
        /// shows an error keeps what the user typed.</summary>
        private void ReloadFieldsFromCache()
        {
            foreach (IParameterControl control in ParameterControls())
            {
                ParameterTextBox box = control as ParameterTextBox;
                if (box == null || box.CachedParameter == null || box.Focused) continue;
                if (string.IsNullOrEmpty(Wizard.WizardErrorProvider.GetError(box)) && box.Text != box.CachedParameter.Value)
                    box.LoadFromCache();
            }
        }

        #endregion

        #region Graphs

        private void m_StepInfo_StepGraphPointsUpdated(object sender, EventArgs e)
        {
            ReloadFieldsFromCache();
            UpdateGraphs();
        }

        private void UpdateGraphs()
        {
            UpdateVelocityGraph();
            UpdatePositionGraph();
            UpdateStepsGraph();
        }

        private void UpdateVelocityGraph()
        {
            VelocityGraphControl.Y_AxisTitle = string.Format(My.Resources.PF755_Step_Page2.VelocityGraph_YAxis, SpeedUnitsText());
            List<List<PointF>> values = m_StepInfo.GetVelocityValues();
            VelocityGraphControl.Starting_Y_Value = values[0][0].Y;
            for (int i = 0; i <= 5; i++)
                VelocityGraphControl.SetStepValues(i, new ArrayList(values[i]));
        }

        private void UpdatePositionGraph()
        {
            if (!m_StepInfo.PositioningUsed)
                return;
            List<List<PointF>> values = m_StepInfo.GetPositionValues();
            PositionGraphControl.Starting_Y_Value = values[0].Count > 0 ? values[0][0].Y : 0;
            PositionGraphControl.ShowNon0Y_Values = PositionGraphControl.Starting_Y_Value == 0;
            for (int i = 0; i <= 5; i++)
                PositionGraphControl.SetStepValues(i, new ArrayList(values[i]));
        }

        /// <summary>Draws this step in the wizard's graph of all steps: its points, its type and
        /// what ends it.</summary>
        public void UpdateStepsGraph()
        {
            if (!BindStep())
                return;

            GraphControl graphControl = m_ProfileWizard.StepsGraph;
            graphControl.Y_AxisTitle = string.Format(My.Resources.PF755_Step_Page2.VelocityGraph_YAxis, SpeedUnitsText());

            int executionIndex = m_ProfileWizard.StepsInformation.GetExecutionIndex(m_StepInfo);
            if (executionIndex < 0 || graphControl.NumberOfSteps <= executionIndex)
                return;
            graphControl.SetStepTitle(executionIndex, m_StepInfo.Step.ToString());
            graphControl.SetStepValues(executionIndex, m_StepInfo.GetStepValues());
            graphControl.EditControl(executionIndex, 0, "Text", BindingFlags.SetProperty, new object[] { m_StepInfo.StepType_string });

            string transition;
            switch (m_StepInfo.StepAction)
            {
                case StepActionEnums.End:
                    transition = My.Resources.PF755_Step_Page2.StepGraphTrans_End;
                    break;
                case StepActionEnums.DigIn_Blend:
                case StepActionEnums.Wait_DigIn:
                    transition = string.Format(My.Resources.PF755_Step_Page2.StepGraphTrans_DigIn, m_StepInfo.DigIn_Graph);
                    break;
                case StepActionEnums.Param_Blend:
                    transition = string.Format(m_StepInfo.Value_Graph > 0 ? My.Resources.PF755_Step_Page2.StepGraphTrans_ParamLevel : My.Resources.PF755_Step_Page2.StepGraphTrans_ParamLevel1,
                        Math.Abs(m_StepInfo.Value_Graph), m_StepInfo.Dwell_Graph);
                    break;
                default:
                    transition = m_StepInfo.StepType == StepTypeEnums.Speed && m_StepInfo.StepAction != StepActionEnums.Psn_Blend ?
                        string.Format(My.Resources.PF755_Step_Page2.StepGraphTrans_Time_Blend, m_StepInfo.Value_Graph) :
                        string.Format(My.Resources.PF755_Step_Page2.StepGraphTrans_EncAbs_IncBlend, m_StepInfo.Value_Graph);
                    break;
            }
            graphControl.EditControl(executionIndex, 1, "Text", BindingFlags.SetProperty, new object[] { transition });
        }

        /// <summary>The outer parts move to the neighbouring steps' pages; a part of this step is
        /// selected, and may be dragged where the step's type lets the field change.</summary>
        private void GraphControl_StepChangeEvent(object sender, CurrentStepChange e)
        {
            GraphControl graph = (GraphControl)sender;
            if (e.NewStep == 0)
            {
                StepInfo prev = m_ProfileWizard.StepsInformation.GetPrevStepInExecuteOrder(m_StepInfo);
                if (prev != null) Wizard.SetCurrentPage(Step1Page + prev.Step - 1);
                return;
            }
            if (e.NewStep == 5)
            {
                if (m_StepInfo.NextStep != null && m_StepInfo.NextStep != m_StepInfo)
                    Wizard.SetCurrentPage(Step1Page + m_StepInfo.NextStep.Step - 1);
                return;
            }
            StepInfo.IntraStepParts part = (StepInfo.IntraStepParts)e.NewStep;
            bool timedHold = m_StepInfo.StepType == StepTypeEnums.Speed && (m_StepInfo.StepAction == StepActionEnums.Step_To_Next || m_StepInfo.StepAction == StepActionEnums.Time_Blend);
            graph.Allow_X_Dragging = part == StepInfo.IntraStepParts.RampUp || part == StepInfo.IntraStepParts.RampDown
                || (part == StepInfo.IntraStepParts.Dwell && DwellTextBox.Enabled) || (part == StepInfo.IntraStepParts.HoldToNext && timedHold);
            graph.Allow_Y_Dragging = graph == VelocityGraphControl && part == StepInfo.IntraStepParts.HoldToNext && StepSpeedTextBox.Enabled;
        }

        private void GraphControl_MouseDown(object sender, MouseEventArgs e)
        {
            m_StepInfo.SaveForDragging(((GraphControl)sender).CurrentStep);
        }

        private void GraphControl_TimeChangeEvent(object sender, TimeChange e)
        {
            switch ((StepInfo.IntraStepParts)e.WhichStep)
            {
                case StepInfo.IntraStepParts.HoldToNext:
                    List<PointF> hold = m_StepInfo.GetVelocityValues()[e.WhichStep];
                    double end = hold.Count > 0 ? hold[hold.Count - 1].X : 0;
                    m_StepInfo.Value = Math.Round(Math.Max(0, m_StepInfo.Value + e.TimeValue - end), ((GraphControl)sender).X_DigPostDec_Drag);
                    break;
                case StepInfo.IntraStepParts.Dwell:
                    m_StepInfo.Dwell = e.TimeValue;
                    break;
                case StepInfo.IntraStepParts.RampUp:
                case StepInfo.IntraStepParts.RampDown:
                    m_StepInfo.UpdateAccelDecelRateFromNewVelTime((StepInfo.IntraStepParts)e.WhichStep, e.TimeValue, e.PreDrag_TimeValue);
                    break;
            }
        }

        private void VelocityGraphControl_Y_ChangeEvent(object sender, Y_Change e)
        {
            if ((StepInfo.IntraStepParts)e.WhichStep != StepInfo.IntraStepParts.HoldToNext)
                return;
            // Position steps take their direction from the target: only the speed counts.
            m_StepInfo.Velocity = m_StepInfo.StepType == StepTypeEnums.Speed ? e.Y_Value : Math.Abs(e.Y_Value);
        }

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            SuspendLayout();
            Size = new Size(546, 502);
            TitleLabel = new Label { Name = "TitleLabel", Location = new Point(8, 6), Size = new Size(300, 20), Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(TitleLabel);

            // Two columns of fields above the graphs.
            StepTypeComboBox = AddCombo("StepType", 1230, 8, 32, out StepTypeLabel);
            StepActionComboBox = AddCombo("StepAction", 1238, 276, 32, out StepActionLabel);
            StepTypeTitleLabel = new Label { Name = "StepTypeTitleLabel", Location = new Point(8, 60), Size = new Size(480, 20) };
            ShowStepTypeDetailButton = new Button { Name = "ShowStepTypeDetailButton", Text = "?", Location = new Point(492, 58), Size = new Size(24, 22) };
            ShowStepTypeDetailButton.Click += ShowStepTypeDetailButton_Click;
            Controls.Add(StepTypeTitleLabel);
            Controls.Add(ShowStepTypeDetailButton);
            Label none;
            StepSpeedTextBox = AddBox("StepSpeed", 1231, 8, 86, out StepSpeedLabel, out StepSpeedUnitsLabel);
            AccelTimeTextBox = AddBox("AccelTime", 1232, 8, 110, out AccelTimeLabel, out AccelTimeUnitsLabel);
            DecelTimeTextBox = AddBox("DecelTime", 1233, 8, 134, out DecelTimeLabel, out DecelTimeUnitsLabel);
            ValueTextBox = AddBox("Value", 1234, 8, 158, out ValueLabel, out ValueUnitsLabel);
            DwellTextBox = AddBox("Dwell", 1235, 276, 86, out DwellLabel, out DwellUnitsLabel);
            NumTimesRepeatTextBox = AddBox("NumTimesRepeat", 1236, 276, 110, out NumTimesRepeatLabel, out none);
            NextStepTextBox = AddBox("NextStep", 1237, 276, 134, out NextStepLabel, out none);
            DigInTextBox = AddBox("DigIn", 1239, 276, 158, out DigInLabel, out none);
            int y = 184;

            GraphsTabControl = new TabControl { Name = "GraphsTabControl", Location = new Point(8, y + 4), Size = new Size(530, 494 - y), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            StepsTabPage = new TabPage { Name = "StepsTabPage", Text = "Steps" };
            VelocityTabPage = new TabPage { Name = "VelocityTabPage", Text = "Velocity" };
            PositionTabPage = new TabPage { Name = "PositionTabPage", Text = "Position" };
            VelocityGraphControl = new GraphControl { Name = "VelocityGraphControl", Dock = DockStyle.Fill };
            PositionGraphControl = new GraphControl { Name = "PositionGraphControl", Dock = DockStyle.Fill };
            foreach (GraphControl graph in new[] { VelocityGraphControl, PositionGraphControl })
            {
                graph.StepChangeEvent += GraphControl_StepChangeEvent;
                graph.TimeChangeEvent += GraphControl_TimeChangeEvent;
                graph.MouseDown += GraphControl_MouseDown;
            }
            VelocityGraphControl.Y_ChangeEvent += VelocityGraphControl_Y_ChangeEvent;
            VelocityTabPage.Controls.Add(VelocityGraphControl);
            PositionTabPage.Controls.Add(PositionGraphControl);
            GraphsTabControl.TabPages.Add(StepsTabPage);
            GraphsTabControl.TabPages.Add(VelocityTabPage);
            GraphsTabControl.TabPages.Add(PositionTabPage);
            Controls.Add(GraphsTabControl);
            Name = "PF755_Step_Page";
            ResumeLayout(false);
        }

        private ParameterComboBox AddCombo(string name, int parameter, int x, int y, out Label label)
        {
            label = new Label { Name = name + "Label", Location = new Point(x, y + 3), Size = new Size(110, 20) };
            ParameterComboBox combo = new ParameterComboBox { Name = name + "ComboBox", Location = new Point(x + 112, y), Size = new Size(140, 21), DropDownStyle = ComboBoxStyle.DropDownList, HideReserved = true, ParameterNumber = parameter };
            Controls.Add(label);
            Controls.Add(combo);
            return combo;
        }

        private ParameterTextBox AddBox(string name, int parameter, int x, int y, out Label label, out Label units)
        {
            label = new Label { Name = name + "Label", Location = new Point(x, y + 3), Size = new Size(110, 20) };
            ParameterTextBox box = new ParameterTextBox { Name = name + "TextBox", Location = new Point(x + 112, y), Size = new Size(80, 20), ParameterNumber = parameter };
            units = new Label { Name = name + "UnitsLabel", Location = new Point(x + 196, y + 3), Size = new Size(60, 20) };
            Controls.Add(label);
            Controls.Add(box);
            Controls.Add(units);
            return box;
        }

        #endregion
    }
}
