/*
 * Models one step of a drive motion profile: it reads and writes the step's ten drive parameters
 * through the wizard's parameter cache and turns them into graph points. A change to any of those
 * parameters, or to parameter 1215 or 300, runs CalculateInfo. CalculateInfo refreshes the error
 * strings, picks a builder by step type and action, and fills six point blocks for velocity and
 * position. Steps are chained: each step's start velocity is the EndVelocity of the step before it
 * in execution order, and a changed end velocity is reported through the callback supplied to the
 * constructor. The *_Graph properties clamp raw values to the limits held by AllStepsInformation
 * before plotting, and the drag helpers turn a new ramp length back into accel and decel times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using RADrvWizardControls;
using StartupWizardControls;
using ZenmeTro;

namespace PF755ProfileWizard
{
	public sealed partial class StepInfo
	{
		/// <summary>
		/// Keys into m_ErrorStrings, with one Info key and one Error key per editable field. The
		/// getters and the CalculateInfo builders fill them, and ErrorIconUpdateEvent hands the
		/// dictionary out.
		/// </summary>
		public enum ErrorIconUpdateKey
		{
			StepTypeInfo,
			VelocityInfo,
			AccelTimeInfo,
			DecelTimeInfo,
			ValueInfo,
			DwellInfo,
			BatchInfo,
			NextStepInfo,
			StepActionInfo,
			StepTypeError,
			VelocityError,
			AccelTimeError,
			DecelTimeError,
			ValueError,
			DwellError,
			BatchError,
			NextStepError,
			StepActionError,
		}

		/// <summary>
		/// Index of each point block in m_IntraStepVelocity and m_IntraStepPosition. The order
		/// matters: GetStepValues walks from RampUp up to but not including NextStep, so
		/// PreviousStep and NextStep must stay at the two ends.
		/// </summary>
		public enum IntraStepParts
		{
			PreviousStep,
			RampUp,
			HoldToNext,
			RampDown,
			Dwell,
			NextStep,
		}

		PF755_ProfileWizard m_Wizard;

		/// <summary>
		/// Parameter number of step 1's first parameter. Step n's block starts at
		/// FirstStepFirstParam + StepParamSeperation * (n - 1), so step 4 starts at 1230 + 30 =
		/// 1260. Offsets used below: +0 type, +1 velocity, +2 accel, +3 decel, +4 value, +5 dwell,
		/// +6 batch, +7 next step, +8 action, +9 digital input.
		/// </summary>
		public const int FirstStepFirstParam = 1230;
		public const int StepParamSeperation = 10;

		/// <summary>
		/// One-based step number, set by the constructor and used in every parameter number
		/// calculation in this class.
		/// </summary>
		int m_nStepNum = -1;

		AllStepsInformation m_AllSteps;

		// Each intra step has a series of velocity/acceleration vs. position points for graphing
		// They are organized in 6 blocks, holding the points for each part of the step
		// Each block of points is done relative to the end of the previous block
		List<List<PointF>> m_IntraStepVelocity;
		/// <summary>
		/// Both outer lists are created with six blocks indexed by IntraStepParts. The positioning
		/// builders replace the outer lists through DoCalculations' out arguments, while the speed
		/// builders replace or refill single blocks.
		/// </summary>
		List<List<PointF>> m_IntraStepPosition;

		/// <summary>
		/// Velocity at which this step hands over to the next. The next step reads it through
		/// PrevStep.EndVelocity as its start velocity, and each builder compares the old and new
		/// value to decide whether EndVelocityChanged fires.
		/// </summary>
		double m_EndVelocity;
		
		/// <summary>
		/// Parameter number last looked up for DwellParameterInfo, together with its cached
		/// description. It starts at 0, so a plotted value of 0 returns the default struct without
		/// querying the device.
		/// </summary>
		int m_DwellParam;
		structFullParameterInfo m_DwellParamInfo;

		/// <summary>
		/// Velocity actually plotted for the step: Velocity_Graph for the speed builders, the
		/// calculator's result for the positioning builders, and the previous step's end velocity
		/// for a speed End step. SaveForDragging snapshots it.
		/// </summary>
		double m_UsedGraphVelocity;

		/// <summary>
		/// Message text per key. Getters write into it as a side effect, and CalculateInfo blanks
		/// or removes entries at the start of each pass.
		/// </summary>
		Dictionary<ErrorIconUpdateKey, string> m_ErrorStrings = new Dictionary<ErrorIconUpdateKey, string>();

		/// <summary>
		/// Next step number last announced through NextStepChanged, or -1 when none, so the
		/// callback fires only when the link changes.
		/// </summary>
		int m_nOldNextStep = -1;
		/// <summary>
		/// Step type seen before the latest change. It is set by the StepType setter and at the end
		/// of CalculateInfo, and compared there to detect a switch between speed and positioning.
		/// </summary>
		StepTypeEnums m_PrevStepType;

		/// <summary>
		/// Point calculator for the positioning actions and Psn_Blend; it receives the step
		/// collection and this step.
		/// </summary>
		VelPosCalculator m_PointsCalculator;

		/// <summary>
		/// Callbacks supplied by the constructor and invoked directly by CalculateInfo, while the
		/// two public events below are invoked only when they have subscribers.
		/// </summary>
		EventHandler<StepInfoEventArgs> EndVelocityChanged;
		EventHandler<StepInfoEventArgs> NextStepChanged;
		public event EventHandler<ErrorIconUpdateEventArgs> ErrorIconUpdateEvent;

		public event EventHandler StepGraphPointsUpdated;

		public StepInfo(int StepNumber, PF755_ProfileWizard Wizard, AllStepsInformation AllSteps,
			EventHandler<StepInfoEventArgs> endVelocityChanged, EventHandler<StepInfoEventArgs> nextStepChanged)
		{
			m_nStepNum = StepNumber;
			m_Wizard = Wizard;
			m_AllSteps = AllSteps;
			EndVelocityChanged = endVelocityChanged;
			NextStepChanged = nextStepChanged;
			m_PointsCalculator = new VelPosCalculator(m_AllSteps, this);

			//Initialize the parameter change event handlers
			for (int i = 0; i <= 9; i++)
			{
				// Parameter i of this step's block; for step 2 the loop subscribes to 1240 through
				// 1249.
				ParameterID id =
					new ParameterID(m_Wizard.PortNumber, FirstStepFirstParam + i + StepParamSeperation * (m_nStepNum - 1),
						ParameterType.RealParameter);

				m_Wizard.GetCachedParameter(id).ParameterValue_IDChangeEvent += CP_StepValChangeEvent;
			}

			// External event changes
			m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, 1215, ParameterType.RealParameter)).ParameterValue_IDChangeEvent +=
				CP_StepValChangeEvent;

			// WF/REV Profile Type
			m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, 300, ParameterType.RealParameter))
				.ParameterValue_IDChangeEvent += CP_StepValChangeEvent;

			// Initialize the point lists
			m_IntraStepVelocity = new List<List<PointF>>();
			m_IntraStepPosition = new List<List<PointF>>();
			// Six blocks, one per IntraStepParts member, so the builders can index any block
			// before the first calculation.
			for (int i = 0; i <= 5; i++)
			{
				m_IntraStepVelocity.Add(new List<PointF>());
				m_IntraStepPosition.Add(new List<PointF>());
			}
            
			// A first calculation gives the step its points and EndVelocity; the constructor
			// callbacks can already fire from here.
			CalculateInfo();
		}

		[DisplayIndex(0)]
		[MyDisplayName("Step")]
		public int Step
		{
			get { return m_nStepNum; }
		}

		[Browsable(false)]
		public int ExecutionIndex
		{
			get { return m_AllSteps.GetExecutionIndex(this); }
		}

		[Browsable(false)]
		public bool IsStepUsed
		{
			get { return m_AllSteps.GetIsStepUsed(this); }
		}

		[DisplayIndex(1)]
		[MyDisplayName("StepType")]
		public string StepType_string
		{
			get
			{
				// Offset 0 of this step's block. The string form is the cache's display text,
				// while StepType below reads the same parameter as an integer.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation;

				return m_Wizard.GetCachedParameter(0, cf_id).Value;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation;

				m_Wizard.GetCachedParameter(0, cf_id).SetValue(value);
			}
		}

		[Browsable(false)]
		public StepTypeEnums StepType
		{
			get
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation;

				return (StepTypeEnums) m_Wizard.GetCachedParameter(0, cf_id).InternalValue;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation;
				// The old type is recorded before validation so CalculateInfo can tell whether the
				// step switched between speed and positioning. Values outside the parameter's
				// min..max are ignored and nothing is written.
				m_PrevStepType = (StepTypeEnums) m_Wizard.GetCachedParameter(0, cf_id).InternalValue;
				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);
				if ((int) value < cp.pi.nMinValue || (int) value > cp.pi.nMaxValue)
				{
					return;
				}

				cp.SetInternalValue((int) value);
			}
		}

		[DisplayIndex(2)]
		[MyDisplayName("StepAction")]
		public string StepAction_string
		{
			get
			{
				// Offset 8 holds the step action.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 8;

				return m_Wizard.GetCachedParameter(0, cf_id).Value;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 8;

				m_Wizard.GetCachedParameter(0, cf_id).SetValue(value);
			}
		}

		/// <summary>
		/// Starts as Step_To_Next, so a new step is not treated as leaving End on its first
		/// calculation.
		/// </summary>
		private StepActionEnums m_PrevActionType = StepActionEnums.Step_To_Next;

		[Browsable(false)]
		public StepActionEnums StepAction
		{
			get
			{
				int id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 8;

				return (StepActionEnums) m_Wizard.GetCachedParameter(0, id).InternalValue;
			}

			set
			{
				int id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 8;
				// Same pattern as StepType: the previous action is kept so CalculateInfo can force
				// an end-velocity update after leaving End. Out-of-range values are dropped.
				m_PrevActionType = (StepActionEnums) m_Wizard.GetCachedParameter(0, id).InternalValue;
				CachedParameter cp = m_Wizard.GetCachedParameter(0, id);

				if ((int) value < cp.pi.nMinValue || (int) value > cp.pi.nMaxValue)
				{
					return;
				}

				cp.SetInternalValue((int) value);
			}
		}

		[DisplayIndex(3)]
		[MyDisplayName("Value")]
		public double Value
		{
			get
			{
				// Offset 4 holds the value. Its meaning depends on type and action: the builders
				// use it as a step time, a position target, a time budget or a drive parameter
				// number.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 4;

				string res;

				// When this type/action pair uses the field, the cached edit value is read;
				// otherwise the drive's engineering value is read.
				if (IsStepParamUsed(3))
				{
					res = m_Wizard.GetCachedParameter(0, cf_id).Value;
				}
				else
				{
					res = m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue;
				}

				double parsed_int = 0.0;
				// Text that is not a number records Value_Not_Number_Error and returns 0 without
				// the checks below.
				bool success = double.TryParse(res, out parsed_int);

				if (!success)
				{
					m_ErrorStrings[ErrorIconUpdateKey.ValueError] = My.Resources.Resources.Value_Not_Number_Error;
					return (parsed_int);
				}

				// Only speed steps with Step_To_Next or Time_Blend check the value, because there
				// it is a time and must not be negative; the other actions are listed without
				// checks.
				switch (StepType)
				{
					case StepTypeEnums.Speed:

						switch (StepAction)
						{
							case StepActionEnums.End:
								break;

							case StepActionEnums.Param_Blend:
								break;

							case StepActionEnums.DigIn_Blend:
								break;

							case StepActionEnums.Wait_DigIn:
								break;

							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Time_Blend:

								// Value for time
								if (parsed_int < 0)
								{
									m_ErrorStrings[ErrorIconUpdateKey.ValueError] = My.Resources.Resources.Value_Time_Error;
								}

								break;
						}

						break;
				}

				return (parsed_int);
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 4;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);
				structParameterDescriptorAttributes d_attr;
				// Formats with the parameter's own decimal count; with 2 digits, 1.5 is written as
				// "1.50".
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
				else
				{
					cp.SetValue(value.ToString("F"  + d_attr.nParameterDecimalDigits.ToString()));
				}
			}
		}

		[Browsable(false)]
		public double Value_Graph
		{
			get
			{
				// Clamped to the collection's ValueMin..ValueMax first, then the per-action rule
				// below applies.
				double vgraph = Value;

				vgraph = Math.Max(vgraph, m_AllSteps.ValueMin);
				vgraph = Math.Min(vgraph, m_AllSteps.ValueMax);

				switch (StepType)
				{
					case StepTypeEnums.Speed:
						switch (StepAction)
						{
							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Time_Blend:
								// A step time is never plotted below 0.
								vgraph = Math.Max(0, vgraph);
								break;
						}

						break;

					case StepTypeEnums.Position_Abs:
						switch (StepAction)
						{
							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Psn_Blend:
								// Positions are rounded to two decimals, so 12.3456 plots as
								// 12.35.
								vgraph = Math.Round(vgraph, 2);
								break;
						}

						break;

					case StepTypeEnums.Position_Incr:
						switch (StepAction)
						{
							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Psn_Blend:
								vgraph = Math.Round(vgraph, 2);
								break;
						}

						break;
				}

				return (vgraph);
			}
		}

		[DisplayIndex(4)]
		[MyDisplayName("Velocity")]
		public double Velocity
		{
			get
			{
				// Offset 1 holds velocity. double.Parse throws on non-numeric text, where Value
				// uses TryParse instead.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 1;

				if (IsStepParamUsed(4))
				{
					return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).Value);
				}
				return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue);
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 1;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);

				structParameterDescriptorAttributes d_attr;
				// When GetDescriptorAttributes returns 0, the cached descriptor's digits are set
				// to 2 and the text is formatted with the returned digit count. Any other result
				// writes one decimal.
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.pi.descriptorAttributes.nParameterDecimalDigits = 2;
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
				else
				{
					cp.SetValue(value.ToString("F1"));
				}
			}
		}

		[Browsable(false)]
		public double Velocity_Graph
		{
			get
			{
				double vel = Velocity;

				// Near-zero speeds skip all clamping, so a stopped step is not pushed up to
				// MinSpeed.
				if (Math.Abs(vel) < 0.006) // EPSILON
				{
					//don't bother doing anything - no movement.
					return vel;
				}

				// Each skip band runs from First to Second, and a speed inside a band snaps to the
				// nearer edge. With band 10..20 (midpoint 15), 12 becomes 10, 17 becomes 20, and
				// 15 becomes 10 because the first test uses <=. Only the first matching band is
				// applied.
				foreach (Pair<double> cur_skip in m_AllSteps.SkipFreqRanges)
				{
					double midpoint = (cur_skip.First + cur_skip.Second)/2;
					if (Math.Abs(vel) > cur_skip.First && Math.Abs(vel) <= midpoint)
					{
						// if its a positive profile the First is positive
						// if its a negative profile the First is negative

						m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = string.Format(My.Resources.Resources.StepSpeedInSkipFreq,Environment.NewLine,cur_skip.First.ToString("F2"), cur_skip.Second.ToString("F2"));
						vel = cur_skip.First*Math.Sign(vel);
						break;
					}
					else if (Math.Abs(vel) < cur_skip.Second && Math.Abs(vel) >= midpoint)
					{
						// if its a positive profile the second is positive
						// if its a negative profile the second is negative
						m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = string.Format(My.Resources.Resources.StepSpeedInSkipFreq, Environment.NewLine, cur_skip.First.ToString("F2"), cur_skip.Second.ToString("F2"));
						vel = cur_skip.Second*Math.Sign(vel);
						break;
					}
                
				}

				// Limits apply in this order: magnitude capped at MaxSpeed, signed value floored
				// at ReverseSpeedLimit, then magnitude raised to MinSpeed. Each limit that applies
				// overwrites the VelocityInfo message, so the last limit hit is the one reported.
				if (Math.Abs(vel) > m_AllSteps.MaxSpeed)
				{
					m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = string.Format(My.Resources.Resources.StepSpeedAboveMax, Environment.NewLine, m_AllSteps.MaxSpeed.ToString("F2"));
					vel = m_AllSteps.MaxSpeed * Math.Sign(vel);
				}

				// ReverseSpeedLimit is compared with the signed velocity, so it bounds negative
				// speeds; with a limit of -50, a velocity of -80 becomes -50.
				if (vel < m_AllSteps.ReverseSpeedLimit)
				{
					m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = string.Format(My.Resources.Resources.StepSpeedBelowRevMax, Environment.NewLine, m_AllSteps.ReverseSpeedLimit.ToString("F2"));
					vel = m_AllSteps.ReverseSpeedLimit;
				}

				if (Math.Abs(vel) < m_AllSteps.MinSpeed)
				{
					m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = string.Format(My.Resources.Resources.StepSpeedBelowMin, Environment.NewLine, m_AllSteps.MinSpeed.ToString("F2"));
					vel = m_AllSteps.MinSpeed * Math.Sign(vel);
				}

				return vel;
			}

		}

		/// <summary>
		/// Same clamping as Velocity_Graph for any given velocity, without writing error strings,
		/// so it can be applied to values other than this step's Velocity.
		/// </summary>
		internal double VelocityToGraph(double velocity)
		{
			double vel = velocity;

			if (Math.Abs(vel) < 0.006) // EPSILON
			{
				//don't bother doing anything - no movement.
				return vel;
			}

			foreach (Pair<double> cur_skip in m_AllSteps.SkipFreqRanges)
			{
				double midpoint = (cur_skip.First + cur_skip.Second)/2;
				if (Math.Abs(vel) > cur_skip.First && Math.Abs(vel) <= midpoint)
				{
					// if its a positive profile the First is positive
					// if its a negative profile the First is negative
					vel = cur_skip.First*Math.Sign(vel);
					break;
				}
				else if (Math.Abs(vel) < cur_skip.Second && Math.Abs(vel) >= midpoint)
				{
					// if its a positive profile the second is positive
					// if its a negative profile the second is negative
					vel = cur_skip.Second*Math.Sign(vel);
					break;
				}
			}

			if (Math.Abs(vel) > m_AllSteps.MaxSpeed)
			{
				vel = m_AllSteps.MaxSpeed*Math.Sign(vel);
			}

			if (vel < m_AllSteps.ReverseSpeedLimit)
			{
				vel = m_AllSteps.ReverseSpeedLimit;
			}

			if (Math.Abs(vel) < m_AllSteps.MinSpeed)
			{
				vel = m_AllSteps.MinSpeed*Math.Sign(vel);
			}

			return vel;
		}

		[DisplayIndex(5)]
		[MyDisplayName("AccelTIme")]
		public double AccelTime
		{
			get
			{
				// Offset 2 holds the acceleration time; offset 3 in DecelTime holds deceleration.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 2;

				if (IsStepParamUsed(5))
				{
					return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).Value);
				}
				return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue);
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 2;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);
				structParameterDescriptorAttributes d_attr;
				// A return code of 0 writes two decimals; otherwise the descriptor's digit count
				// is used.
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.SetValue(value.ToString("F2"));
				}
				else
				{
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
			}
		}

		[Browsable(false)]
		public double AccelTime_Graph
		{
			get
			{
				double atime = AccelTime;

				// Negative times plot as 0, and times above AccelMax plot as AccelMax.
				atime = Math.Max(0, atime);
				atime = Math.Min(atime, m_AllSteps.AccelMax);

				return atime;
			}
		}

		[DisplayIndex(6)]
		[MyDisplayName("DecelTime")]
		public double DecelTime
		{
			get
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 3;

				if (IsStepParamUsed(6))
				{
					return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).Value);
				}
				return double.Parse(m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue);
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 3;
				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);

				structParameterDescriptorAttributes d_attr;
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.SetValue(value.ToString("F2"));
				}
				else
				{
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
			}
		}

		[Browsable(false)]
		public double DecelTime_Graph
		{
			get
			{
				double dtime = DecelTime;

				dtime = Math.Max(0, dtime);
				dtime = Math.Min(dtime, m_AllSteps.DecelMax);

				return dtime;
			}
		}

		[Browsable(false)]
		public double DigIn
		{
			get
			{
				// Offset 9. It is always read from the drive's engineering value, whatever
				// IsStepParamUsed says.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 9;

				string res = m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue;

				double parsed_digin = 0.0;
				int parsed_int = 0;
				bool success = double.TryParse(res, out parsed_digin);
				parsed_int = (int) parsed_digin;

				// True when the text holds a whole number: 3.0 gives 3 > 2.999, while 3.5 gives 3
				// > 3.499, which is false. Whole numbers below 1 are rejected by the test that
				// follows.
				bool is_int = Math.Abs((long) parsed_int) > Math.Abs(parsed_digin) - 0.001;


				if (!success)
				{
					m_ErrorStrings[ErrorIconUpdateKey.ValueError] = My.Resources.Resources.Value_Not_Number_Error;
					return (parsed_digin);
				}

				// The message goes under ValueError, the same key the Value property uses.
				if (!is_int || parsed_int < 1)
				{
					m_ErrorStrings[ErrorIconUpdateKey.ValueError] = string.Format(My.Resources.Resources.Value_DigIn_Error, res);
				}
				else
				{
					m_Wizard.GetCachedParameter(m_Wizard.PortNumber, cf_id);
				}

				return parsed_digin;
			}

			set
			{
				// Offset +9 is the digital input parameter, the same one the getter reads.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 9;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);
				structParameterDescriptorAttributes d_attr;
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.SetValue(value.ToString("F2"));
				}
				else
				{
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
			}
		}

		[Browsable(false)]
		public double DigIn_Graph
		{
			// Clamped to the same ValueMin..ValueMax band as Value_Graph.
			get { return (Math.Min(Math.Max(DigIn, m_AllSteps.ValueMin), m_AllSteps.ValueMax)); }
		}

		[DisplayIndex(7)]
		[MyDisplayName("Dwell")]
		public double Dwell
		{
			get
			{
				// Offset 5 holds the dwell.
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 5;

				double result;
				if (IsStepParamUsed(7))
				{
					result = double.Parse(m_Wizard.GetCachedParameter(0, cf_id).Value);
				}
				else
				{
					result = double.Parse(m_Wizard.GetCachedParameter(0, cf_id).DriveEngineeringValue);
				}

				// For Param_Blend the value names a drive parameter. When Value parsed cleanly and
				// its magnitude lies between 1 and LastParameter, the dwell band is derived from
				// that parameter's description.
				if (StepAction == StepActionEnums.Param_Blend)
				{
					if (m_ErrorStrings.ContainsKey(ErrorIconUpdateKey.ValueError)
						&& !String.IsNullOrEmpty(m_ErrorStrings[ErrorIconUpdateKey.ValueError]))
						//If there was a parameter error don't check the valid band
					{
						//don't try check the min/max values since something else errored out
					}
					else //This is the no error condition for checking the dwell band.
					{
						int Value_abs = (int) Math.Abs(Value_Graph);

						if (Value_abs >= 1 && Value_abs <= m_AllSteps.LastParameter)
						{
							// Raw limits are scaled as (raw + offset) * base * multiplier /
							// divisor / 10^decimals; raw 500 with offset 0, base 1, multiplier 1,
							// divisor 1 and 2 decimals gives 5.00.
							double minValue = ((double) DwellParameterInfo.nMinValue + (double) DwellParameterInfo.nOffset)*
							                  (ushort) DwellParameterInfo.nBase*(ushort) DwellParameterInfo.nMultiplier/
							                  (ushort) DwellParameterInfo.nDivisor/
							                  (Math.Pow(10.0, DwellParameterInfo.descriptorAttributes.nParameterDecimalDigits));
							double maxValue = (((double) DwellParameterInfo.nMaxValue + (double) DwellParameterInfo.nOffset)*
							                   (ushort) DwellParameterInfo.nBase*(ushort) DwellParameterInfo.nMultiplier/
							                   (ushort) DwellParameterInfo.nDivisor/
							                   Math.Pow(10.0, DwellParameterInfo.descriptorAttributes.nParameterDecimalDigits));
						}
					}
				}

				return result;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 5;
				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);

				// Values outside the parameter's engineering min..max strings are dropped without
				// writing.
				if (value < double.Parse(cp.piEng.strEngMinValue) || value > double.Parse(cp.piEng.strEngMaxValue))
				{
					return;
				}

				structParameterDescriptorAttributes d_attr;
				if (cp.GetDescriptorAttributes(out d_attr) == 0)
				{
					cp.SetValue(value.ToString("F2"));
				}
				else
				{
					cp.SetValue(value.ToString("F" + d_attr.nParameterDecimalDigits.ToString()));
				}
			}
		}

		[Browsable(false)]
		public double Dwell_Graph
		{
			get { return Dwell; }
		}

		[Browsable(false)]
		public structFullParameterInfo DwellParameterInfo
		{
			get
			{
				// Don't query every time, only on value change (especially from IO)
				int curval = (int)Math.Abs(Value_Graph);
				// The description is fetched only when the plotted value names a different
				// parameter, so repeated reads in one calculation do not query the device again.
				if (curval == m_DwellParam)
				{
					return (m_DwellParamInfo);
				}
				m_DwellParam = curval;
				m_Wizard.DeviceAccessObj.GetFullParameterDescription(new ParameterID(m_Wizard.PortNumber, m_DwellParam, ParameterType.RealParameter),out m_DwellParamInfo);
				return m_DwellParamInfo;
			}
		}

		[Browsable(false)]
		public Dictionary<ErrorIconUpdateKey, string> ErrorStrings
		{
			get { return m_ErrorStrings; }
		}

		[DisplayIndex(8)]
		[MyDisplayName("Batch")]
		public int Batch
		{
			get
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 6;

				int result;

				if (IsStepParamUsed(8))
				{
					result = m_Wizard.GetCachedParameter(0, cf_id).InternalValue;
				}
				else
				{
					result = m_Wizard.GetCachedParameter(0, cf_id).DriveInternalValue;
				}

				// A Batch count of 0 is flagged only where the type/action pair uses Batch;
				// otherwise the BatchInfo entry is set to empty text.
				if (AllStepsInformation.IsParameterUsed(StepType, StepAction, StepParamEnums.Batch) && result == 0)
				{
					//   Is used but 0
					m_ErrorStrings[ErrorIconUpdateKey.BatchInfo] = My.Resources.Resources.NumTimesRepeat_0;
				}
				else
				{
					// Not an error
					m_ErrorStrings[ErrorIconUpdateKey.BatchInfo] = "";
				}

				return result;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 6;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);

				if (value < cp.pi.nMinValue || value > cp.pi.nMaxValue)
				{
					return;
				}
				cp.SetInternalValue(value);
			}
		}

		[Browsable(false)]
		public StepInfo NextStep
		{
			get
			{
				// There is no next step until the collection has its step list.
				if (m_AllSteps.Steps == null)
				{
					return null;
				}

				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;

				int nextStepNumber = m_Wizard.GetCachedParameter(0, cf_id).InternalValue;

				// Step numbers are one-based, so 0, negative numbers and numbers past the last
				// step give null. An End action also gives null even when a number is stored.
				if (nextStepNumber <= 0 || nextStepNumber > m_AllSteps.Steps.Count)
				{
					return null;
				}

				if (StepAction == StepActionEnums.End)
				{
					return null;
				}

				return m_AllSteps.Steps[nextStepNumber - 1];
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;

				if (value == null)
				{
					// Clearing the link writes -1.
					m_Wizard.GetCachedParameter(0, cf_id).SetInternalValue(-1);
				}
				else
				{
					m_Wizard.GetCachedParameter(0, cf_id).SetInternalValue(value.Step);
				}
			}
		}

		[DisplayIndex(9)]
		[MyDisplayName("NextStep")]
		public int NextStep_int
		{
			get
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;

				// Offset 7, with the same used/unused split as the other fields.
				if (IsStepParamUsed(9))
				{
					return m_Wizard.GetCachedParameter(0, cf_id).InternalValue;
				}
				return m_Wizard.GetCachedParameter(0, cf_id).DriveInternalValue;
			}

			set
			{
				int cf_id = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;

				CachedParameter cp = m_Wizard.GetCachedParameter(0, cf_id);

				if (value < cp.pi.nMinValue || value > cp.pi.nMaxValue)
				{
					return;
				}
				cp.SetInternalValue(value);
			}
		}

		[Browsable(false)]
		public double EndVelocity
		{
			get { return m_EndVelocity; }
		}

		[Browsable(false)]
		public StepInfo PrevStep
		{
			// Previous in execution order, not by step number; the speed builders use its
			// EndVelocity as this step's start velocity.
			get { return m_AllSteps.GetPrevStepInExecuteOrder(this); }
		}

		[Browsable(false)]
		public bool PositioningUsed
		{
			get
			{
				// Speed steps report positioning only for Psn_Blend. Both position types report it
				// for End, Step_To_Next, Psn_Blend and Wait_DigIn, and any other combination
				// reports false.
				switch (StepType)
				{
					case StepTypeEnums.Speed:
						switch (StepAction)
						{
							case StepActionEnums.Psn_Blend:
								return true;

							default:
								return false;
						}

					case StepTypeEnums.Position_Abs:
						switch (StepAction)
						{
							case StepActionEnums.End:
							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Psn_Blend:
							case StepActionEnums.Wait_DigIn:
								return true;

							default:
								return false;
						}

					case StepTypeEnums.Position_Incr:
						switch (StepAction)
						{
							case StepActionEnums.End:
							case StepActionEnums.Step_To_Next:
							case StepActionEnums.Psn_Blend:
							case StepActionEnums.Wait_DigIn:
								return true;

							default:
								return false;
						}

					default:
						return false;
				}
			}
		}

		public bool IsStepParamUsed(int DisplayIndex)
		{
			// The indexes match the DisplayIndex attributes on the properties above. 0 to 2 are
			// always used, 3 to 9 map to a StepParamEnums member decided by
			// AllStepsInformation.IsParameterUsed for the current type and action, and anything
			// else is false.
			StepParamEnums type;
			//Start with the special M parameter cases. These are always shown and we ingore the step state
			switch (DisplayIndex)
			{
				case 0: //Step
				case 1: //Step Type
				case 2: //Step Action
					return (true);

				//The rest of displayindexes are under the control of currnet steptype and stepaction.
				case 3:
					type = StepParamEnums.Value;
					break;
				case 4:
					type = StepParamEnums.Velocity;
					break;
				case 5:
					type = StepParamEnums.AccelTime;
					break;
				case 6:
					type = StepParamEnums.DecelTime;
					break;
				case 7:
					type = StepParamEnums.Dwell;
					break;
				case 8:
					type = StepParamEnums.Batch;
					break;
				case 9:
					type = StepParamEnums.Next;
					break;
				default:
					return (false);
			}

			return AllStepsInformation.IsParameterUsed(StepType, StepAction, type);
		}


		/// <summary>
		/// Rates and ramp end velocities captured before a drag and read back by
		/// UpdateAccelDecelRateFromNewVelTime.
		/// </summary>
		double m_PreDrag_Accel;
		double m_PreDrag_Decel;
		double m_PreDrag_StartVel;
		double m_PreDrag_EndVel;

		//Save the old velocity / position /acceleration values for use when dragging
		internal void SaveForDragging(int step)
		{
			// Save Accel and Decel times for point dragging

			m_PreDrag_Accel = AccelTime_Graph;
			m_PreDrag_Decel = DecelTime_Graph;

			// Rates are saved even for a negative step; the velocities are saved only for a
			// non-negative one.
			if (step < 0)
			{
				return;
			}

			// Step 1 selects the ramp from the previous step's end velocity up to this step's
			// plotted velocity. Any other non-negative value selects the ramp from the plotted
			// velocity to EndVelocity.
			if (step == 1)
			{
				// Start velocity is the previous step's velocity when it ends
				if (PrevStep != null)
				{
					m_PreDrag_StartVel = PrevStep.EndVelocity;
				}
				else
				{
					m_PreDrag_StartVel = 0;
				}
				// End velocity is this steps velocity
				m_PreDrag_EndVel = m_UsedGraphVelocity;
			}
			else
			{
				m_PreDrag_StartVel = m_UsedGraphVelocity;
				m_PreDrag_EndVel = EndVelocity;
			}
		}

		// Calculate all the profile values that depend on anything else
		internal void CalculateInfo()
		{
			// Unused steps skip next-step tracking but still rebuild their points.
			if (m_AllSteps.GetIsStepUsed(this) == true)
			{
				// Next step

				// If there is a next step and the new one is different, we return the prev one to none, change the
				// new one to have a prev, and recalculate it
				// If the new one goes to null, the next step's prev to none
				if (m_nOldNextStep != -1 || NextStep != null)
				{
					// Announces a cleared link or a different step number and remembers the new
					// number; changing the link from 3 to 5 stores 5 and calls NextStepChanged
					// once.
					if (m_nOldNextStep != -1 && NextStep == null || m_nOldNextStep != NextStep.Step)
					{
						if (NextStep == null)
						{
							m_nOldNextStep = -1;
						}
						else
						{
							m_nOldNextStep = NextStep.Step;
						}

						NextStepChanged(this, new StepInfoEventArgs(this));
					}
				}
			}

			// Clear all the error strings to refresh

			ErrorIconUpdateKey[] keys = new ErrorIconUpdateKey[m_ErrorStrings.Keys.Count];
			// The keys are copied first because the loop removes entries. Entries that were
			// already empty are dropped and entries with text are blanked, so a message from the
			// last pass is reported once more as empty text before it disappears.
			m_ErrorStrings.Keys.CopyTo(keys, 0);

			foreach (ErrorIconUpdateKey key in keys)
			{
				if (String.IsNullOrEmpty(m_ErrorStrings[key]))
				{
					m_ErrorStrings.Remove(key);
				}
				else
				{
					m_ErrorStrings[key] = string.Empty;
				}
			}

			// The builders below read getters that write m_ErrorStrings, so they must run after
			// the clearing above.
			bool update = false;
			// Dispatch by type, then by action; Psn_Blend uses the same builder for all three
			// types. A type/action pair not listed leaves the blocks and EndVelocity as they were.
			switch (StepType)
			{
				case StepTypeEnums.Speed:
					switch (StepAction)
					{
						case StepActionEnums.Psn_Blend:
							update = CalculateInfo_TypeAny_ActionPsnBlend();
							break;

						case StepActionEnums.Param_Blend:
							update = CalculateInfo_TypeSpeed_ActionParamBlend();
							break;

						case StepActionEnums.DigIn_Blend:
							update = CalculateInfo_TypeSpeed_ActionDigIn();
							break;

						case StepActionEnums.Wait_DigIn:
							update = CalculateInfo_TypeSpeed_ActionWaitDigIn();
							break;

						case StepActionEnums.Step_To_Next:
						case StepActionEnums.Time_Blend:
							update = CalculateInfo_TypeSpeed_ActionStepToNext();
							break;

						case StepActionEnums.End:
							update = CalculateInfo_TypeSpeed_ActionEnd();
							break;
					}

					break;

				case StepTypeEnums.Position_Abs:
					switch (StepAction)
					{
						case StepActionEnums.Psn_Blend:
							update = CalculateInfo_TypeAny_ActionPsnBlend();
							break;

						case StepActionEnums.Wait_DigIn:
							update = CalculateInfo_TypePsn_ActionWaitDigIn();
							break;

						case StepActionEnums.Step_To_Next:
							update = CalculateInfo_TypePsn_ActionStepToNext();
							break;

						case StepActionEnums.End:
							update = CalculateInfo_TypePsn_ActionEnd();
							break;
					}

					break;

				case StepTypeEnums.Position_Incr:
					switch (StepAction)
					{
						case StepActionEnums.Psn_Blend:
							update = CalculateInfo_TypeAny_ActionPsnBlend();
							break;

						case StepActionEnums.Wait_DigIn:
							update = CalculateInfo_TypePsn_ActionWaitDigIn();
							break;

						case StepActionEnums.Step_To_Next:
							update = CalculateInfo_TypePsn_ActionStepToNext();
							break;

						case StepActionEnums.End:
							update = CalculateInfo_TypePsn_ActionEnd();
							break;
					}

					break;
			}

			// Leaving End, or switching between speed and positioning types, forces
			// EndVelocityChanged even when the end velocity value did not change.
			if (m_PrevActionType == StepActionEnums.End)
			{
				update = true;
			}
			else if (m_PrevStepType != StepTypeEnums.Speed && StepType == StepTypeEnums.Speed)
			{
				update = true;
			}
			else if (m_PrevStepType == StepTypeEnums.Speed && StepType != StepTypeEnums.Speed)
			{
				update = true;
			}

			// Fires whenever any key remains, including blanked ones, so cleared messages are
			// reported too.
			if ((m_ErrorStrings.Keys.Count > 0) && ErrorIconUpdateEvent != null)
			{
				ErrorIconUpdateEvent(this, new ErrorIconUpdateEventArgs(m_ErrorStrings));
			}

			if (update)
			{
				EndVelocityChanged(this, new StepInfoEventArgs(this));
			}

			if (StepGraphPointsUpdated != null)
			{
				StepGraphPointsUpdated(this, new EventArgs());
			}

			// Recorded last so the next pass compares against the type used in this pass.
			m_PrevStepType = StepType;
		}


		//Position Blend
		private bool CalculateInfo_TypeAny_ActionPsnBlend()
		{
			// Shared by every step type with Psn_Blend. Reading the *_Graph getters refreshes
			// their messages, the calculator builds both point sets and the velocity it used, and
			// the step ends at that velocity, handing it to the next step.
			double velocity = Velocity_Graph;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double posTime = Value_Graph;

			bool update = false;

			// A false result records the NoReachPos message; the points returned are still kept.
			if (!m_PointsCalculator.DoCalculations(out m_IntraStepVelocity, out m_IntraStepPosition, out m_UsedGraphVelocity))
			{
				m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = My.Resources.Resources.NoReachPos;
			}

			if (m_EndVelocity != m_UsedGraphVelocity)
			{
				update = true;
			}

			m_EndVelocity = m_UsedGraphVelocity;

			return update;
		}

		//Velocity type Param Blend
		private bool CalculateInfo_TypeSpeed_ActionParamBlend()
		{
			// Param_Blend holds the step at its velocity: a ramp from the previous end velocity, a
			// hold and no stop, so EndVelocity equals the plotted velocity.
			double velocity = Velocity_Graph;
			m_UsedGraphVelocity = velocity;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double paramTime = Dwell_Graph;
			double value = Value_Graph;

			List<PointF> RampUpLine;
			
			bool update = false;

			double StepStart = 0;

			if (PrevStep != null)
			{
				StepStart = PrevStep.EndVelocity;
			}
			else
			{
				StepStart = 0;
			}

			// Ramp from the start velocity to the target; the X of its last point is the ramp
			// length.
			RampUpLine = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, StepStart,
				velocity, accelTime, decelTime);



			if (m_EndVelocity != velocity)
			{
				update = true;
			}

			m_EndVelocity = velocity;

			// Set the points for this step
			m_IntraStepVelocity[(int) IntraStepParts.RampUp] = RampUpLine;
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, (float) velocity));
			// The hold is drawn 5 long, or as long as the ramp when that is longer: a ramp ending
			// at X 2 gives a hold of 5, and one ending at 7.5 gives 7.5.
			float posDist = (float) Math.Max(5, RampUpLine[RampUpLine.Count - 1].X);
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(posDist, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Add(new PointF(0, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			// The PreviousStep and NextStep blocks hold one point each, at the incoming and
			// outgoing velocity.
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));
			return (update);
		}

		//Velocity type Dig IN
		private bool CalculateInfo_TypeSpeed_ActionDigIn()
		{
			// Same shape as Param_Blend, except that the Dwell block spans dwellTime at the held
			// velocity.
			double velocity = Velocity_Graph;
			m_UsedGraphVelocity = velocity;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double dwellTime = Dwell_Graph;
			double digIn = DigIn_Graph;

			List<PointF> RampUpLine;

			bool update = false;

			double StepStart = 0;

			if (PrevStep != null)
			{
				StepStart = PrevStep.EndVelocity;
			}
			else
			{
				StepStart = 0;
			}

			RampUpLine = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, StepStart,
				velocity, accelTime, decelTime);
			
			if (m_EndVelocity != velocity)
			{
				update = true;
			}

			m_EndVelocity = velocity;

			// Set the points for this step
			m_IntraStepVelocity[(int) IntraStepParts.RampUp] = RampUpLine;
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, (float) velocity));
			float posDist = (float) Math.Max(5, RampUpLine[RampUpLine.Count - 1].X);
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(posDist, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Add(new PointF(0, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, (float) velocity));
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF((float) dwellTime, (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));

			return (update);
		}

		//Pos type Wait dig In
		private bool CalculateInfo_TypePsn_ActionWaitDigIn()
		{
			// Position Wait_DigIn: EndVelocity is set to 0 before the calculator fills both point
			// sets.
			double velocity = Velocity_Graph;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double waitTime = Dwell_Graph;
			double digIn = DigIn_Graph;
            
			if (StepType == StepTypeEnums.Position_Incr)
			{
				// Read for its side effect; the Batch getter sets or blanks the BatchInfo message.
				int batch = Batch;
			}

			bool update = false;

			if (m_EndVelocity != 0)
			{
				update = true;
			}

			m_EndVelocity = 0;

			// Set the points for this step
			if (!m_PointsCalculator.DoCalculations(out m_IntraStepVelocity, out m_IntraStepPosition, out m_UsedGraphVelocity))
			{
				m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = My.Resources.Resources.NoReachPos;
			}

			return (update);
		}

		//Velcoity type Wait dig In
		private bool CalculateInfo_TypeSpeed_ActionWaitDigIn()
		{
			// Speed Wait_DigIn ramps up, holds, ramps down to 0 and dwells there, with the value
			// as the time budget for the whole move.
			double velocity = Velocity_Graph;
			m_UsedGraphVelocity = velocity;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double digIn = Value_Graph;
			int batch = Batch;

			double StepStart = 0;

			if (PrevStep != null)
			{
				StepStart = PrevStep.EndVelocity;
			}
			else
			{
				StepStart = 0;
			}

			List<PointF> RampUpLine = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, StepStart, velocity, accelTime, decelTime);

			// Stop ramp from the target velocity down to 0.
			List<PointF> Stopline = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, velocity, 0, accelTime, decelTime);
			double time;
			double rampUp = 0;
			double rampDown = 0;

			if (RampUpLine.Count > 0)
			{
				rampUp = RampUpLine[RampUpLine.Count - 1].X;
			}

			if (Stopline.Count > 0)
			{
				rampDown = Stopline[Stopline.Count - 1].X;
			}

			// The minimum time is ramp up plus ramp down. With MaxSpeed 100, SCurve 0, accel and
			// decel 2, start 0 and velocity 50, each ramp changes speed by 50 per unit and lasts
			// 1, so the time is 2.
			time = rampUp + rampDown;

			// A shorter budget is stretched to the minimum. The message is raised only when the
			// two differ after rounding to two decimals, so 1.999 against 2.00 raises nothing.
			if (time > digIn)
			{
				if (Math.Round(time, 2) > Math.Round(digIn, 2))
				{
					m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = string.Format(My.Resources.Resources.NoSpeedInTime, Environment.NewLine,
						time.ToString("F2"));
				}

				digIn = time;
			}
          

			m_IntraStepVelocity[(int) IntraStepParts.RampUp] = RampUpLine;
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, (float) velocity));
			// The hold is what remains of the budget: a budget of 5 with the ramps above gives a
			// hold of 3, and a stretched budget gives 0.
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF((float) (digIn - time), (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown] = Stopline;
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();

			bool update = false;

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, 0));
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF((float) Dwell_Graph, 0));

			if (m_EndVelocity != 0)
			{
				update = true;
			}

			m_EndVelocity = 0;

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));

			return (update);
		}

		//Velocity type stepToNext
		private bool CalculateInfo_TypeSpeed_ActionStepToNext()
		{
			// Step_To_Next and Time_Blend share this builder. Step_To_Next ramps down to 0 and
			// dwells there, while Time_Blend keeps its velocity and passes it on as EndVelocity.
			double velocity = Velocity_Graph;
			m_UsedGraphVelocity = velocity;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double stepTime = Value_Graph;

			if (StepAction == StepActionEnums.Step_To_Next)
			{
				// Read for its side effect of refreshing the BatchInfo message.
				int batch = Batch;
			}

			double StepStart = 0;

			if (PrevStep != null)
			{
				StepStart = PrevStep.EndVelocity;
			}
			else
			{
				StepStart = 0;
			}
			List<PointF> RampUpLine = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, StepStart, velocity, accelTime, decelTime);

			List<PointF> Stopline;
			// Time_Blend gets a single-point ramp down at the held velocity, which has zero
			// length.
			if ((StepType == StepTypeEnums.Speed) && (StepAction == StepActionEnums.Step_To_Next))
			{
				Stopline = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, velocity, 0, accelTime, decelTime);
			}
			else
			{
				Stopline = new List<PointF>();
				Stopline.Add(new PointF(0, (float) velocity));
			}
			double time = 0;
			double rampUp = 0;
			double rampDown = 0;

			if (RampUpLine.Count > 0)
			{
				rampUp = RampUpLine[RampUpLine.Count - 1].X;
			}

			if (Stopline.Count > 0)
			{
				rampDown = Stopline[Stopline.Count - 1].X;
			}

			time = rampUp + rampDown;

			// Same stretch rule as Wait_DigIn: a time below the ramp total is raised to it, with a
			// message only when the rounded values differ.
			if (time > stepTime)
			{
				if (Math.Round(time, 2) > Math.Round(stepTime, 2))
				{
					m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = string.Format(My.Resources.Resources.NoSpeedInTime, Environment.NewLine,
						time.ToString("F2"));
				}

				stepTime = time;
			}

			m_IntraStepVelocity[(int) IntraStepParts.RampUp] = RampUpLine;
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, (float) velocity));
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF((float) (stepTime - time), (float) velocity));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown] = Stopline;
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();

			bool update = false;

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			// Only Step_To_Next draws a dwell, at zero speed and Dwell_Graph long.
			if ((StepType == StepTypeEnums.Speed) && (StepAction == StepActionEnums.Step_To_Next))
			{
				m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, 0));
				m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF((float) Dwell_Graph, 0));
			}
			else
			{
				m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, (float) velocity));
			}

			if ((StepType == StepTypeEnums.Speed) && (StepAction == StepActionEnums.Step_To_Next))
			{
				if (m_EndVelocity != 0)
				{
					update = true;
				}

				m_EndVelocity = 0;
			}
			else
			{
				if (m_EndVelocity != velocity)
				{
					update = true;
				}

				m_EndVelocity = velocity;
			}

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));
			return (update);
		}

		//Pos type StepToNext
		private bool CalculateInfo_TypePsn_ActionStepToNext()
		{
			// Position Step_To_Next ends at zero speed, so EndVelocity is 0; all points come from
			// the calculator.
			double velocity = Velocity_Graph;
			double decelTime = DecelTime_Graph;
			double accelTime = AccelTime_Graph;
			double dwellTime = Dwell_Graph;
			double time = Value_Graph;
			
			if (StepType == StepTypeEnums.Position_Incr)
			{
				int batch = Batch;
			}

			bool update = false;

			if (m_EndVelocity != 0)
			{
				update = true;
			}

			m_EndVelocity = 0;

			// Set the points for this step
			if (!m_PointsCalculator.DoCalculations(out m_IntraStepVelocity, out m_IntraStepPosition, out m_UsedGraphVelocity))
			{
				m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = My.Resources.Resources.NoReachPos;
			}

			return (update);
		}

		//Velocity type end
		private bool CalculateInfo_TypeSpeed_ActionEnd()
		{
			// Speed End has no target velocity: it decelerates from the previous step's end
			// velocity to 0 and dwells there. It returns false, so only the type/action
			// transitions in CalculateInfo raise EndVelocityChanged for it.
			double decelTime = DecelTime_Graph;
			double StepStart = 0;

			if (PrevStep != null)
			{
				StepStart = PrevStep.EndVelocity;
			}
			else
			{
				StepStart = 0;
			}

			// An End step after a position step, or after any blend action, gets a message; the
			// points are still built.
			if (PrevStep != null)
			{
				if (PrevStep.StepType != StepTypeEnums.Speed)
				{
					// Bad Next Step error
					m_ErrorStrings[ErrorIconUpdateKey.StepTypeError] = My.Resources.Resources.WrongEnd_vel;
				}

				if (PrevStep.StepAction == StepActionEnums.Psn_Blend ||
				    PrevStep.StepAction == StepActionEnums.Time_Blend ||
				    PrevStep.StepAction == StepActionEnums.Param_Blend ||
				    PrevStep.StepAction == StepActionEnums.DigIn_Blend)
				{
					// Bad Action info
					m_ErrorStrings[ErrorIconUpdateKey.StepTypeInfo] = My.Resources.Resources.WrongEnd_blend;
				}
			}

			m_UsedGraphVelocity = StepStart;

			// Accel time 0 is passed because a ramp toward 0 always uses the decel time. From a
			// start of 0 the ramp has length DecelTime * SCurve.
			List<PointF> StopLine = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, StepStart, 0, 0, decelTime);

			m_IntraStepVelocity[(int) IntraStepParts.RampUp].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.RampUp].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown] = StopLine;
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, 0));
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF((float) Dwell_Graph, 0));

			m_EndVelocity = 0;

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, (float) StepStart));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));

			return false;
		}

		//Pos Type end
		private bool CalculateInfo_TypePsn_ActionEnd()
		{
			// Position End draws fixed flat lines: zero velocity in every block and a position
			// line at the level of 10, with the dwell spanning Dwell_Graph. It returns false.
			float value = 10;

			if (PrevStep != null)
			{
				if (PrevStep.StepType == StepTypeEnums.Speed)
				{
					// Bad Next Step error
					m_ErrorStrings[ErrorIconUpdateKey.StepTypeError] = My.Resources.Resources.WrongEnd_pos;
				}

				if (PrevStep.StepAction == StepActionEnums.Psn_Blend ||
				    PrevStep.StepAction == StepActionEnums.Time_Blend ||
				    PrevStep.StepAction == StepActionEnums.Param_Blend ||
				    PrevStep.StepAction == StepActionEnums.DigIn_Blend)
				{
					// Bad Action info
					m_ErrorStrings[ErrorIconUpdateKey.StepTypeInfo] = My.Resources.Resources.WrongEnd_blend;
				}
			}

			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.PreviousStep].Add(new PointF(0, 0));
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.PreviousStep].Add(new PointF(0, value));

			m_IntraStepVelocity[(int) IntraStepParts.RampUp].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.RampUp].Add(new PointF(0, 0));
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampUp].Add(new PointF(0, value));

			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.HoldToNext].Add(new PointF(0, 0));
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Clear();
			m_IntraStepPosition[(int) IntraStepParts.HoldToNext].Add(new PointF(0, value));

			m_IntraStepVelocity[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.RampDown].Add(new PointF(0, 0));
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Clear();
			m_IntraStepPosition[(int) IntraStepParts.RampDown].Add(new PointF(0, value));

			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF(0, 0));
			m_IntraStepVelocity[(int) IntraStepParts.Dwell].Add(new PointF((float) Dwell_Graph, 0));
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Clear();
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Add(new PointF(0, value));
			m_IntraStepPosition[(int) IntraStepParts.Dwell].Add(new PointF((float) Dwell_Graph, value));

			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepVelocity[(int) IntraStepParts.NextStep].Add(new PointF(0, (float) m_EndVelocity));
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Clear();
			m_IntraStepPosition[(int) IntraStepParts.NextStep].Add(new PointF(0, value));
            
			return false;
		}

		public void AdjustForAdverageTime(double averageTime)
		{
		}

		public System.Collections.ArrayList GetStepValues()
		{
			System.Collections.ArrayList arr_returnval = new System.Collections.ArrayList();

			float lastpossum = 0;
			// Joins RampUp, HoldToNext, RampDown and Dwell into one curve by shifting each block
			// by the summed end X of the blocks before it. A ramp ending at 2 followed by a hold
			// (0,v),(3,v) puts the hold at 2 and 5, and the next block starts at 5.
			for (IntraStepParts x = IntraStepParts.RampUp; x < IntraStepParts.NextStep; x++)
			{
				foreach (PointF pnt in m_IntraStepVelocity[(int) x])
				{
					arr_returnval.Add(new PointF(pnt.X + lastpossum, pnt.Y));
				}
                
				if (m_IntraStepVelocity[(int) x].Count > 0)
				{
					lastpossum += m_IntraStepVelocity[(int) x][m_IntraStepVelocity[(int) x].Count - 1].X;
				}
			}

			// A step with no points still returns one point at the origin.
			if (arr_returnval.Count == 0)
			{
				arr_returnval.Add( new PointF(0,0));
			}

			return arr_returnval;
		}

		public List<List<PointF>> GetVelocityValues()
		{
			List<List<PointF>> arr_returnval = new List<List<PointF>>();

			// Each block is copied into a new list of PointF values, so changes to the result do
			// not reach this step's blocks.
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.PreviousStep]));
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.RampUp]));
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.HoldToNext]));
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.RampDown]));
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.Dwell]));
			arr_returnval.Add(new List<PointF>(m_IntraStepVelocity[(int) IntraStepParts.NextStep]));

			// Empty neighbour blocks get an origin point, so element 0 can always be read.
			if (arr_returnval[(int) IntraStepParts.PreviousStep].Count == 0)
			{
				arr_returnval[(int) IntraStepParts.PreviousStep].Add( new PointF(0,0));
			}

			if (arr_returnval[(int) IntraStepParts.NextStep].Count == 0)
			{
				arr_returnval[(int) IntraStepParts.NextStep].Add( new PointF(0,0));
			}

			return arr_returnval;
		}

		public List<List<PointF>> GetPositionValues()
		{
			// Copied the same way as GetVelocityValues but without placeholder points, so blocks
			// may be empty.
			List<List<PointF>> returnVal = new List<List<PointF>>
			                               {
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.PreviousStep]),
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.RampUp]),
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.HoldToNext]),
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.RampDown]),
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.Dwell]),
				                               new List<PointF>(m_IntraStepPosition[(int) IntraStepParts.NextStep])
			                               };

			return returnVal;
		}

		public void UpdateAccelDecelRateFromNewVelTime(IntraStepParts intraStepParts, double NewTotalTime, double PrevTotalTime)
		{
			// Uses the snapshot from SaveForDragging rather than the current values, because the
			// rates are rewritten below.
			double startSpeed = m_PreDrag_StartVel;
			double endSpeed = m_PreDrag_EndVel;

			// When the speeds are within 0.006 there is no ramp to stretch and nothing changes.
			if (Math.Abs(startSpeed - endSpeed) <= 0.006) // EPSILON
			{
				return;
			}

			// old time on ramp
			double OldRampOnlyTime = 0;

			// positive direction
			bool isFaster = Math.Abs(endSpeed) > Math.Abs(startSpeed);

			// which rate we adjust, the faster is the rate we adjust, ramp rate
			double rateToAdjust = isFaster ? AccelTime : DecelTime;

			// The ramp crosses zero (one speed positive, the other negative), so the new time is
			// split in the same proportion as the old one between slowing to 0 on DecelTime and
			// speeding up on AccelTime. With MaxSpeed 100, SCurve 0.5, pre-drag decel 2, start 50,
			// end -30 and old total 5, the first part took 2, giving a proportion of 0.4. A new
			// total of 10 gives DecelTime 4 / 1.0 = 4 and AccelTime 6 / 0.8 = 7.5.
			if (Math.Abs(Math.Sign(startSpeed) - Math.Sign(endSpeed)) == 2)
			{
				double firstRampTimeForSpeed = m_AllSteps.MaxSpeed / m_PreDrag_Decel;

				double firstRampTimePositive = Math.Abs(0 - startSpeed) / firstRampTimeForSpeed + m_PreDrag_Decel * m_AllSteps.SCurve;

				double proportion = firstRampTimePositive / PrevTotalTime;

				List<PointF> rampPoints = m_IntraStepVelocity[(int) intraStepParts];

				AccelTime = (1 - proportion) * (NewTotalTime + OldRampOnlyTime) /
				            (m_AllSteps.SCurve + Math.Abs(endSpeed - 0) / m_AllSteps.MaxSpeed);
				DecelTime = proportion * (NewTotalTime + OldRampOnlyTime) /
				            (m_AllSteps.SCurve + Math.Abs(0 - startSpeed) / m_AllSteps.MaxSpeed);
			}
			else
			{
				// normal non cross over
				List<PointF> rampPoints = m_IntraStepVelocity[(int) intraStepParts];

				// GetVelAccelPoints makes a ramp last rate * (|change| / MaxSpeed + SCurve), so
				// dividing the new length by that factor recovers the rate. MaxSpeed 100, SCurve
				// 0.5 and a change from 0 to 50 give a factor of 1, so a new length of 3 sets a
				// rate of 3.
				rateToAdjust = (NewTotalTime + OldRampOnlyTime) / (m_AllSteps.SCurve + Math.Abs(endSpeed - startSpeed) / m_AllSteps.MaxSpeed);

				// in this case we just adjust our rate
				if (isFaster)
				{
					AccelTime = rateToAdjust;
				}
				else
				{
					DecelTime = rateToAdjust;
				}
			}
		}

		/// <summary>
		/// Builds a ramp from StartVelocity to EndVelocity as points whose X starts at 0. AccelTime
		/// and DecelTime are the time to change by MaxSpeed, so the rate is MaxSpeed / time. Each
		/// ramp is a pair of S-curve halves joined by FixVelExcessSCurve; with SCurve below 0.006
		/// each half is one point and the ramp is a straight line.
		/// </summary>
		private static List<PointF> GetVelAccelPoints(double MaxSpeed, double SCurve, double StartVelocity, double EndVelocity, double AccelTime,
			double DecelTime)
		{
			List<PointF> ReturnVal = new List<PointF>();

			double Pos = 0;

			// Opposite signs: the ramp first slows to 0 on DecelTime, then speeds up to
			// EndVelocity on AccelTime. A zero speed has sign 0 and never takes this branch.
			if (Math.Abs((int) Math.Sign(StartVelocity) - (int) Math.Sign(EndVelocity)) == 2)
			{
				double rampTime = MaxSpeed / DecelTime;
				Pos += Math.Abs((0 - StartVelocity) / rampTime) + DecelTime * SCurve;
				ReturnVal.AddRange(FixVelExcessSCurve(GetVelSCurvePoints(0, StartVelocity, DecelTime, SCurve, MaxSpeed, true, StartVelocity < 0),
					GetVelSCurvePoints(Pos, 0, DecelTime, SCurve, MaxSpeed, false, StartVelocity < 0)));

				List<PointF> Up = GetVelSCurvePoints(Pos, 0, AccelTime, SCurve, MaxSpeed, true, EndVelocity > 0);
				rampTime = MaxSpeed / AccelTime;
				Pos += Math.Abs((EndVelocity - 0) / rampTime) + AccelTime * SCurve;
				ReturnVal.AddRange(FixVelExcessSCurve(Up, GetVelSCurvePoints(Pos, EndVelocity, AccelTime, SCurve, MaxSpeed, false, EndVelocity > 0)));
			}
			else
			{
				bool isFaster = Math.Abs(EndVelocity) > Math.Abs(StartVelocity);
				bool isMorePositive = EndVelocity > StartVelocity;
				double rampTime = isFaster ? AccelTime : DecelTime;
				double rampRate = MaxSpeed / rampTime;
				// The length is |change| / rate + rampTime * SCurve. For MaxSpeed 100, AccelTime
				// 2, SCurve 0.5 and a change from 0 to 50 it is 50 / 50 + 1 = 2, and the curve
				// rises to 25 at X 1 and reaches 50 at X 2.
				Pos += Math.Abs((EndVelocity - StartVelocity) / rampRate) + rampTime * SCurve;
				ReturnVal.AddRange(FixVelExcessSCurve(GetVelSCurvePoints(0, StartVelocity, rampTime, SCurve, MaxSpeed, true, isMorePositive),
					GetVelSCurvePoints(Pos, EndVelocity, rampTime, SCurve, MaxSpeed, false, isMorePositive)));
			}

			return ReturnVal;
		}



		/// <summary>
		/// Joins two S-curve halves. When the first half already lies past the second half's first
		/// point in the direction of travel, it drops points from the end of Start and the front of
		/// End until they cross, then shifts End left by the overlap. Both lists must hold at least
		/// one point; Start is modified and returned.
		/// </summary>
		private static List<PointF> FixVelExcessSCurve(List<PointF> Start, List<PointF> End)
		{
			float MovedDist = 0;

			PointF SCurveFirsty = Start[Start.Count - 1];
			PointF RampUpFirsty;
			PointF FirstStepy = End[0];

			// Direction of travel from the first point to the last: +1 when rising, -1 when
			// falling or flat.
			int dir = End[End.Count - 1].Y - Start[0].Y <= 0 ? -1 : 1;

			// while ramps are on the same side
			if (dir*SCurveFirsty.Y > dir*FirstStepy.Y)
			{
				MovedDist = FirstStepy.X - SCurveFirsty.X;
				// Each pass steps Start back one point and, while Start is still past, steps End
				// forward one point, adding the X gaps to the overlap. When a step crosses the
				// other curve's level, the crossing is found by linear interpolation and the walk
				// stops.
				while (Start.Count > 1 && End.Count > 1)
				{
					// next scurve point to right
					RampUpFirsty = Start[Start.Count - 2];
					Start.Remove(SCurveFirsty);
					if (dir*RampUpFirsty.Y > dir*FirstStepy.Y)
					{
						MovedDist += SCurveFirsty.X - RampUpFirsty.X;
					}
					else
					{
						MovedDist += SCurveFirsty.X - RampUpFirsty.X 
							- (FirstStepy.Y - RampUpFirsty.Y) * (RampUpFirsty.X - SCurveFirsty.X) / (RampUpFirsty.Y - SCurveFirsty.Y);
						break;
					}
					
					SCurveFirsty = RampUpFirsty;
					
					// move to next dwell if it exists and is on the right side
					// now stop looking for second ramp, or its done :)
					if (dir*SCurveFirsty.Y > dir*FirstStepy.Y)
					{
						RampUpFirsty = End[1];
						End.Remove(FirstStepy);
						if (dir*SCurveFirsty.Y > dir*RampUpFirsty.Y)
						{
							MovedDist += RampUpFirsty.X - FirstStepy.X;
						}
						else
						{
							MovedDist += RampUpFirsty.X - FirstStepy.X  
								 + (SCurveFirsty.Y - RampUpFirsty.Y)  * (RampUpFirsty.X - FirstStepy.X) / (RampUpFirsty.Y - FirstStepy.Y);
							break;
						}
						FirstStepy = RampUpFirsty;
					}
				}
			}

			// An overlap of 0.006 or less is ignored, and End is appended unshifted.
			if (MovedDist > 0.006) // EPSILON
			{
				for (int i = 0; i < End.Count; ++i)
				{
					// End points move left by the overlap so the halves meet; each X is rounded to
					// two decimals.
					End[i] = new PointF((float) Math.Round(End[i].X - MovedDist, 2), End[i].Y);
				}
			}
			Start.AddRange(End);

			return Start;
		}

		/// <summary>
		/// Returns 26 points of a parabolic half S-curve spanning StepAccelTime * SCurve. Rising
		/// halves start at (RelativeToTime, RelativeToVelocity), and closing halves end there. With
		/// time 2, SCurve 0.5 and MaxSpeed 100 the span is 1 and the coefficient is (100 / 2) / 1 /
		/// 2 = 25, so a rising half from 0 reaches 25 at X 1.
		/// </summary>
		private static List<PointF> GetVelSCurvePoints(double RelativeToTime, double RelativeToVelocity, double StepAccelTime, double SCurve,
			double MaxSpeed, bool GetUpToSpeed, bool PositiveRate)
		{
			List<PointF> temp = new List<PointF>();

			if (SCurve < 0.006) // EPSILON
			{
				temp.Add( new PointF((float)RelativeToTime, (float)RelativeToVelocity));
				return (temp);
			}

			PointF scurvept;
			double totalTime = StepAccelTime * SCurve;

			double absChange = (((MaxSpeed / StepAccelTime) / totalTime) / 2);

			int divisions = 25;

			for (int i = 0; i <= divisions; i++)
			{
				double FirstStepy;

				double speed;

				double speedTime = totalTime * i / divisions;

				if (GetUpToSpeed)
				{
					FirstStepy = speedTime;
					scurvept = new PointF((float) RelativeToTime, (float) RelativeToVelocity);
				}
				else
				{
					// A closing half counts down the time left to its end, so its offset shrinks
					// to 0 and it flattens into the target velocity.
					FirstStepy = totalTime * (divisions - i) / divisions;
					scurvept = new PointF((float) (RelativeToTime - totalTime), (float) RelativeToVelocity);
				}

				speed = absChange * Math.Pow(FirstStepy, 2);

				// When the flags are equal the parabola is added, otherwise it is subtracted, so
				// both halves move the same way. A closing half for a rise ending at 50 starts at
				// 50 - 25 = 25.
				if (PositiveRate == GetUpToSpeed)
				{
					scurvept.X += (float) speedTime;
					scurvept.Y += (float) speed;
				}
				else
				{
					scurvept.X += (float) speedTime;
					scurvept.Y -= (float) speed;
				}

				temp.Add(scurvept);
			}

			return (temp);
		}

		/// <summary>
		/// Handler for every subscribed parameter; any change rebuilds this step in full.
		/// </summary>
		private void CP_StepValChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
		{
			CalculateInfo();
			return;
		}
	}
}
