using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF40PStepLogicWizard
{
	/// <summary>
	/// One step of the position step logic: its speed (preset frequency), the position it moves to
	/// (step units, whole and fraction), its step time and its step logic word: the top digit
	/// picks the ramp set, the step output and the direction; digit 2 the logic that jumps, digit 1
	/// the step it jumps to, digit 0 the logic that moves on to the next step. The wizard's graph
	/// shows the position of each step over time; it moves to the shown page.
	/// </summary>
	public class StepLogicPage : WizardPage
	{
		// Parameters of step 0; step n uses the speed, logic and time parameter plus n and the
		// step units parameter plus 2n (its fraction follows it).
		public const int Step0SpeedParam = 70;	// Preset Freq 0
		public const int Step0LogicParam = 140;	// Stp Logic 0
		public const int Step0TimeParam = 150;	// Stp Logic Time 0
		public const int Step0UnitsParam = 200;	// Step Units 0

		/// <summary>
		/// Top digit of the step logic word (0-11) as {output on = 1, ramp set, direction index
		/// (0 forward, 1 reverse, 2 no output)}.
		/// </summary>
		private static readonly int[,] TopDigit = { {1,0,0}, {1,0,1}, {1,0,2}, {0,0,0}, {0,0,1}, {0,0,2},
													{1,1,0}, {1,1,1}, {1,1,2}, {0,1,0}, {0,1,1}, {0,1,2} };

		private readonly PF40PStepLogicWizard m_Wizard;
		private readonly int m_Step;
		private bool init_done;

		private readonly Label StepLogicLbl;
		private readonly TabControl tabControl1;
		private readonly Panel GraphPanel;
		private readonly ParameterTextBox SpeedParamEdit, UnitsParamEdit, FractionParamEdit, TimeParamEdit, StepLogicParamEdit;
		private readonly ComboBox AccelDecelComboBox, DirectionComboBox, OutputComboBox, MoveNextComboBox, JumpLogicComboBox, JumpToComboBox;

		public StepLogicPage(TreeWizardForm parent, int step)
		{
			m_Wizard = (PF40PStepLogicWizard)parent;
			m_Step = step;
			portNumber = m_Wizard.m_Port;
			PageTitle = string.Format(My.Resources.Resources.StepX, step);

			StepLogicLbl = new Label { Name = "StepLogicLbl", Text = PageTitle, Location = new Point(8, 8), Size = new Size(400, 20) };
			tabControl1 = new TabControl { Name = "tabControl1", Location = new Point(8, 32), Size = new Size(520, 190) };
			TabPage motion = new TabPage(My.Resources.Resources.MotionTab);
			TabPage logic = new TabPage(My.Resources.Resources.LogicTab);
			tabControl1.TabPages.Add(motion);
			tabControl1.TabPages.Add(logic);
			tabControl1.SelectedIndexChanged += (s, e) => { if (init_done) m_Wizard.m_LastActiveTab = tabControl1.SelectedIndex; };

			SpeedParamEdit = AddBox(motion, 0, My.Resources.Resources.StepSpeed, Step0SpeedParam + step);
			UnitsParamEdit = AddBox(motion, 1, My.Resources.Resources.StepPosition, Step0UnitsParam + 2 * step);
			FractionParamEdit = AddBox(motion, 2, My.Resources.Resources.StepPositionFraction, Step0UnitsParam + 2 * step + 1);
			TimeParamEdit = AddBox(motion, 3, My.Resources.Resources.StepTime, Step0TimeParam + step);
			AccelDecelComboBox = AddList(motion, 4, My.Resources.Resources.RampSet, My.Resources.Resources.RampSets);
			DirectionComboBox = AddList(motion, 5, My.Resources.Resources.Direction, My.Resources.Resources.Directions);
			OutputComboBox = AddList(logic, 0, My.Resources.Resources.StepOutput, My.Resources.Resources.Outputs);
			MoveNextComboBox = AddList(logic, 1, My.Resources.Resources.MoveNext, My.Resources.Resources.LogicConditions);
			JumpLogicComboBox = AddList(logic, 2, My.Resources.Resources.JumpWhen, My.Resources.Resources.LogicConditions);
			JumpToComboBox = AddList(logic, 3, My.Resources.Resources.JumpTo, My.Resources.Resources.JumpTargets);
			// The step logic word itself, written with the page's other parameters.
			StepLogicParamEdit = AddBox(logic, 4, My.Resources.Resources.StepLogicWord, Step0LogicParam + step);
			StepLogicParamEdit.ReadOnly = true;

			foreach (TextBox box in new TextBox[] { SpeedParamEdit, UnitsParamEdit, FractionParamEdit, TimeParamEdit })
				box.TextChanged += (s, e) => { if (init_done) CalcStepPosTime(); };
			foreach (ComboBox list in new[] { AccelDecelComboBox, DirectionComboBox, OutputComboBox, MoveNextComboBox, JumpLogicComboBox, JumpToComboBox })
				list.SelectedIndexChanged += (s, e) => { if (init_done) { StoreLogicWord(); CalcStepPosTime(); } };

			GraphPanel = new Panel { Name = "GraphPanel", Location = new Point(8, 228), Size = new Size(520, 190), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
			Controls.Add(GraphPanel);
			Controls.Add(tabControl1);
			Controls.Add(StepLogicLbl);
		}

		private ParameterTextBox AddBox(TabPage tab, int row, string text, int parameter)
		{
			tab.Controls.Add(new Label { Text = text, Location = new Point(8, 11 + row * 27), Size = new Size(250, 20) });
			ParameterTextBox box = new ParameterTextBox { Name = "P" + parameter + "TextBox", Location = new Point(262, 8 + row * 27), Size = new Size(120, 22) };
			box.PortNumber = m_Wizard.m_Port;
			box.ParameterNumber = parameter;
			tab.Controls.Add(box);
			return box;
		}

		private ComboBox AddList(TabPage tab, int row, string text, string items)
		{
			tab.Controls.Add(new Label { Text = text, Location = new Point(8, 11 + row * 27), Size = new Size(250, 20) });
			ComboBox list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(262, 8 + row * 27), Size = new Size(240, 22) };
			list.Items.AddRange(items.Split('|'));
			tab.Controls.Add(list);
			return list;
		}

		/// <summary>The tab shown (kept the same on every step page by the wizard).</summary>
		public int ActiveTab
		{
			get { return tabControl1.SelectedIndex; }
			set { if (value >= 0 && value < tabControl1.TabCount) tabControl1.SelectedIndex = value; }
		}

		private CachedParameter LogicParameter
		{
			get { return m_Wizard.GetCachedParameter(m_Wizard.m_Port, StepLogicParamEdit.ParameterNumber); }
		}

		private static int Digit(int word, int digit)
		{
			return (word >> (4 * digit)) & 0xF;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (DesignMode || StepLogicParamEdit.Text.Length == 0) return;

			int word = LogicParameter.InternalValue;
			int top = Math.Min(Digit(word, 3), TopDigit.GetLength(0) - 1);
			OutputComboBox.SelectedIndex = TopDigit[top, 0] == 1 ? 0 : 1;
			AccelDecelComboBox.SelectedIndex = TopDigit[top, 1];
			DirectionComboBox.SelectedIndex = TopDigit[top, 2];
			JumpLogicComboBox.SelectedIndex = Digit(word, 2);
			JumpToComboBox.SelectedIndex = Math.Min(Digit(word, 1), JumpToComboBox.Items.Count - 1);
			MoveNextComboBox.SelectedIndex = Digit(word, 0);

			while (m_Wizard.m_StepInfoArray.Count <= m_Step)
				m_Wizard.m_StepInfoArray.Add(new StepInfo { Wizard = m_Wizard });
			init_done = true;
			ActiveTab = m_Wizard.m_LastActiveTab;
			CalcStepPosTime();
		}

		/// <summary>Puts the lists' choices into the step logic word (in the wizard's cache).</summary>
		private void StoreLogicWord()
		{
			int top = 0;
			int output = OutputComboBox.SelectedIndex == 0 ? 1 : 0;
			for (int i = 0; i < TopDigit.GetLength(0); i++)
				if (TopDigit[i, 0] == output && TopDigit[i, 1] == AccelDecelComboBox.SelectedIndex && TopDigit[i, 2] == DirectionComboBox.SelectedIndex)
					top = i;
			int word = (top << 12) | (JumpLogicComboBox.SelectedIndex << 8) | (JumpToComboBox.SelectedIndex << 4) | MoveNextComboBox.SelectedIndex;
			LogicParameter.SetInternalValue(word);
			StepLogicParamEdit.Text = LogicParameter.Value;
		}

		private static double Read(ParameterTextBox box)
		{
			double d;
			return box.IsValid() && double.TryParse(box.Text, out d) ? d : 0;
		}

		/// <summary>
		/// Works out this step's position, direction, ramp time and step time from the page and the
		/// common settings, and redraws the step on the graph. A step whose next-step logic does
		/// not wait for the step time (conditions 1 and 11-14) is time independent: it lasts as long
		/// as its ramp.
		/// </summary>
		public void CalcStepPosTime()
		{
			if (!init_done) return;
			StepInfo info = (StepInfo)m_Wizard.m_StepInfoArray[m_Step];
			// The largest position is the step units' upper limit (with the largest fraction).
			double maxUnits;
			if (double.TryParse(m_Wizard.GetCachedParameter(m_Wizard.m_Port, UnitsParamEdit.ParameterNumber).piEng.strEngMaxValue, out maxUnits))
				m_Wizard.MaxPosition = maxUnits + 0.99;
			double speed = Math.Min(Math.Abs(Read(SpeedParamEdit)), m_Wizard.MaxFreq);
			info.StepForward = DirectionComboBox.SelectedIndex != 1;
			info.StepPosition = Read(UnitsParamEdit) + Read(FractionParamEdit) / 100.0;
			int accelParam = AccelDecelComboBox.SelectedIndex == 1 ? 167 : 39;
			double accel;
			double.TryParse(m_Wizard.GetCachedParameter(m_Wizard.m_Port, accelParam).Value, out accel);
			info.StepAccDecTime = m_Wizard.MaxFreq > 0 ? accel * speed / m_Wizard.MaxFreq : 0;
			int next = MoveNextComboBox.SelectedIndex;
			info.TimeIndependent = !(next == 1 || (next >= 11 && next <= 14));
			info.StepTime = info.TimeIndependent ? Math.Max(info.StepAccDecTime, 1.0) : Math.Max(Read(TimeParamEdit), info.StepAccDecTime);

			if (m_Wizard.m_Graph == null) return;
			ArrayList points = new ArrayList();
			points.Add(new PointF((float)info.StepAccDecTime, (float)info.StepPosition));
			points.Add(new PointF((float)info.StepTime, (float)info.StepPosition));
			m_Wizard.m_Graph.SetStepValues(m_Step, points);
			m_Wizard.m_Graph.SetStepTimeIndependant(m_Step, info.TimeIndependent);
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			m_Wizard.m_CurrentlyActiveStep = m_Step;
			if (m_Wizard.m_Graph == null)
				m_Wizard.m_Graph = new GraphControl { Dock = DockStyle.Fill, Allow_X_Dragging = false };
			GraphPanel.Controls.Add(m_Wizard.m_Graph);
			m_Wizard.m_Graph.CurrentStep = m_Step;
			CalcStepPosTime();
		}
	}
}
