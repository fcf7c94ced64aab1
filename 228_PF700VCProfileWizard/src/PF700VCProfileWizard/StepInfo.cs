using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using RADrvWizardControls;
using ZenmeTro;
using VelPosCalculator = PF755ProfileWizard.VelPosCalculator;

namespace PF700VCProfileWizard
{
    /// <summary>
    /// One step of the drive's motion profile. Its settings live in a block of cached drive
    /// parameters, and it turns them into velocity and position curve points for the profile graph.
    /// </summary>
    public sealed partial class StepInfo
    {
        #region Constants
        public const int FirstStepFirstParam = 720;
        public const int StepParamSeperation = 10;
        #endregion
        #region Fields
        private PF700VC_ProfileWizard m_Wizard;
        private AllStepsInformation m_AllSteps;
        private int m_nStepNum = -1;

        //this is a list of lists of points, of up to 6 dimensions
        //  the first point is the start value
        private List<List<PointF>> m_IntraStepVelocity;

        //this is a list of lists of points, of up to 6 dimensions - This is a copy of m_IntraStepValues for ONLY position based values
        //  the first point is the start value
        private List<List<PointF>> m_IntraStepPosition;

        //the velocity graph value at the end of the step, input to the end step
        private double m_EndVelocity;

        private Dictionary<ErrorIconUpdateKey, string> m_ErrorStrings = new Dictionary<ErrorIconUpdateKey, string>();

        private EventHandler<StepInfoEventArgs> EndVelocityChanged;
        private EventHandler<StepInfoEventArgs> NextStepChanged;
        private int m_nOldNextStep = -1;
        private VelPosCalculator m_PointsCalculator;

        private double m_PreDrag_Accel;
        private double m_PreDrag_Decel;
        private double m_PreDrag_StartVel;
        private double m_PreDrag_EndVel;
        //holds the dwell parameter of the stepinfo
        private int m_DwellParam;

        //holds the full param info of the dwell parameter
        private structFullParameterInfo m_DwellParamInfo;

        private StepTypeEnums m_PrevStepType = StepTypeEnums.Vel_Time;
        //used for the velocity wizard to know what the graph height should be at the end of the step
        private double m_UsedGraphVelocity;
        #endregion
        #region EnumsAndClasses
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
            StepTypeError, 
            VelocityError,
            AccelTimeError,
            DecelTimeError,
            ValueError,
            DwellError,
            BatchError, 
            NextStepError,
        }
        public enum IntraStepParts
        {
            PreviousStep, RampUp, HoldToNext, RampDown, Dwell, NextStep,
            // The names the step page's graphs give the parts: the velocity graph's hold is
            // where the step runs at its velocity; on the position graph the parts lead to and
            // hold the commanded position.
            RampToVelocity = HoldToNext,
            RampFromPos = RampUp,
            CommandedPosition = HoldToNext,
            FirstPosAfterHold = RampDown,
            FinalPosAfterHold = Dwell
        }
        #endregion
        #region Events
        public event EventHandler<ErrorIconUpdateEventArgs> ErrorIconUpdateEvent;
        /// <summary>
        /// The event signalling that all of the graph points have been updated for a step.
        /// </summary>
        public event EventHandler StepGraphPointsUpdated;
        #endregion
        #region Properties
        #region Display Properties
        #region Parameter Properties
        /// <summary>
        /// Gets the Step Number.  Effectively the Step Index + 1.  Not changeable by the user.
        /// </summary>
        [DisplayIndex(0)]
        [MyDisplayName("Step")]
        public int Step
        {
            get
            {
                return m_nStepNum;
            }
        }
        /// <summary>
        /// Gets the index that this step is being executed on.
        /// </summary>
        [Browsable(false)]
        public int ExecutionIndex
        {
            get
            {
                return m_AllSteps.GetExecutionIndex(this);
            }
        }
        /// <summary>
        /// Gets whether the step is going to be used
        /// </summary>
        [Browsable(false)]
        public bool IsStepUsed
        {
            get
            {
                return m_AllSteps.GetIsStepUsed(this);
            }
        }
        /// <summary>
        /// Gets or sets the string version of the Step Type to be used
        /// </summary>
        [DisplayIndex(1)]
        [MyDisplayName("StepType")]
        public string StepType_string
        {
            get
            {
                // Each step owns StepParamSeperation consecutive parameters starting at
                // FirstStepFirstParam. Step 1 uses 720-729 and step 3 uses 740-749. Offset 0 is
                // the step type, 1 velocity, 2 accel, 3 decel, 4 value, 5 dwell, 6 batch and 7
                // next step.
                int nStepStepTypeIndexInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 0;
                return m_Wizard.GetCachedParameter(0, nStepStepTypeIndexInfo).Value;
            }
            set
            {
                int nStepStepTypeIndexInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 0;
                m_Wizard.GetCachedParameter(0, nStepStepTypeIndexInfo).SetValue(value);
            }
        }
        /// <summary>
        /// Gets or sets the int version of the Step Type to be used.  Should NOT be used
        /// with the string version.
        /// </summary>
        [Browsable(false)]
        public StepTypeEnums StepType
        {
            get
            {
                int nStepStepTypeIndexInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 0;
                return (StepTypeEnums)m_Wizard.GetCachedParameter(0, nStepStepTypeIndexInfo).InternalValue;
            }
            set
            {
                int nStepStepTypeIndexInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 0;
                // Remember the type before the write so CalculateInfo can tell whether a switch
                // into or out of a positioning type needs the next step to recalculate.
                m_PrevStepType = (StepTypeEnums)m_Wizard.GetCachedParameter(0, nStepStepTypeIndexInfo).InternalValue;
                CachedParameter Mode = m_Wizard.GetCachedParameter(0, nStepStepTypeIndexInfo);
                // A value outside the parameter's min/max range is dropped without any error, and
                // the stored type stays as it was.
                if ((int)value < Mode.pi.nMinValue || (int)value > Mode.pi.nMaxValue) return;
                Mode.SetInternalValue((int)value);
            }
        }
        /// <summary>
        /// Gets or sets the Velocity of the step.  To get the graph values, use the Velocity_Graph property
        /// </summary>
        [DisplayIndex(3)]
        [MyDisplayName("Velocity")]
        public double Velocity
        {
            get
            {
                int nStepVelocityInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 1;
                // When the step type uses this field, the wizard's edited Value is read. Otherwise
                // the drive's engineering value is read instead. Double.Parse throws if either
                // string is not a number.
                if (IsStepParamUsed(3))
                {
                    return Double.Parse(m_Wizard.GetCachedParameter(0, nStepVelocityInfo).Value);
                }
                return Double.Parse(m_Wizard.GetCachedParameter(0, nStepVelocityInfo).DriveEngineeringValue);
            }
            set
            {
                int nStepVelocityInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 1;
                CachedParameter VelocitytmpVar = m_Wizard.GetCachedParameter(0, nStepVelocityInfo);
                structParameterDescriptorAttributes pda;
                // When the descriptor is read (return code 0), the text carries the parameter's
                // own decimal digits. Otherwise it falls back to one decimal.
                if (VelocitytmpVar.GetDescriptorAttributes(out pda) == 0)
                {
                    VelocitytmpVar.SetValue(value.ToString("F" + pda.nParameterDecimalDigits.ToString()));
                }
                else
                {
                    VelocitytmpVar.SetValue(value.ToString("F1"));
                }
            }
        }
        /// <summary>
        /// Gets the Velocity Graph points for this step
        /// </summary>
        [Browsable(false)]
        public double Velocity_Graph
        {
            get
            {
                double velocity = Velocity;
                //find out if it's below the accuracy, if so, return it unchanged
                if (Math.Abs(velocity) < 0.006) return velocity;

                //we need to get into the values that are within the guidelines by looking at the skipfrequencies, and the max/min speed
                //loop through all of the skip speed ranges and adjust this value if needed
                foreach (Pair<double> pair in m_AllSteps.SkipFreqRanges)
                {
                    // A speed inside a skip band snaps to whichever edge is closer. With a band of
                    // 20 to 30, 24 becomes 20 and 26 becomes 30, and the sign is kept. Only the
                    // first matching band is applied.
                    double halfway = (pair.First + pair.Second) / 2;
                    if (Math.Abs(velocity) > pair.First && Math.Abs(velocity) <= halfway)
                    {
                        m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.StepSpeedInSkipFreq, Environment.NewLine, pair.First.ToString("F2"), pair.Second.ToString("F2"));
                        velocity = pair.First * Math.Sign(velocity);
                        break;
                    }
                    else if (Math.Abs(velocity) < pair.Second && Math.Abs(velocity) >= halfway)
                    {
                        m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.StepSpeedInSkipFreq, Environment.NewLine, pair.First.ToString("F2"), pair.Second.ToString("F2"));
                        velocity = pair.Second * Math.Sign(velocity);
                        break;
                    }
                }

                // These encoder step types are graphed with a positive speed, so the reverse-limit
                // check below never fires for them.
                if ((this.StepType == StepTypeEnums.Vel_EncoderIncrBlend) ||
                    (this.StepType == StepTypeEnums.Pos_EncoderAbs) ||
                    (this.StepType == StepTypeEnums.Pos_EncoderIncr))
                {
                    velocity = Math.Abs(velocity);
                }

                //okay, we've fixed it to be out of the ranges.  Now...
                //find out if it's greater than the max or less than the minimum, if so, set it to one of those.
                if (Math.Abs(velocity) > m_AllSteps.MaxSpeed)
                {
                    m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.StepSpeedAboveMax, Environment.NewLine, m_AllSteps.MaxSpeed.ToString("F2"));
                    velocity = m_AllSteps.MaxSpeed * Math.Sign(velocity);
                }
                if (velocity < m_AllSteps.ReverseSpeedLimit)
                {
                    m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.StepSpeedBelowRevMax, Environment.NewLine, m_AllSteps.ReverseSpeedLimit.ToString("F2"));
                    velocity = m_AllSteps.ReverseSpeedLimit; 
                }
                if (Math.Abs(velocity) < m_AllSteps.MinSpeed)
                {
                    m_ErrorStrings[ErrorIconUpdateKey.VelocityInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.StepSpeedBelowMin, Environment.NewLine, m_AllSteps.MinSpeed.ToString("F2"));
                    velocity = m_AllSteps.MinSpeed * Math.Sign(velocity);
                }
                return velocity;
            }
        }
        /// <summary>
        /// Use this function just for finding a graph value for a velocity.  Does NOT cause the velocity graph value error to change.  
        /// This is a 'looser' function then the Velocity_Graph function.
        /// </summary>
        /// <param name="velocity">The velocity to convert to the graph velocity</param>
        /// <returns>The velocity of the graph</returns>
        internal double VelocityToGraph(double velocity)
        {
            // This does the same clamping as Velocity_Graph but records no VelocityInfo message.
            // It also leaves out the abs() for encoder step types.
            double v = velocity;
            //find out if it's below the accuracy, if so, return it unchanged
            if (Math.Abs(v) < 0.006) return v;

            //we need to get into the values that are within the guidelines by looking at the skipfrequencies, and the max/min speed
            //loop through all of the skip speed ranges and adjust this value if needed
            foreach (Pair<double> pair in m_AllSteps.SkipFreqRanges)
            {
                double halfway = (pair.First + pair.Second) / 2;
                if (Math.Abs(v) > pair.First && Math.Abs(v) <= halfway)
                {
                    v = pair.First * Math.Sign(v);
                    break;
                }
                else if (Math.Abs(v) < pair.Second && Math.Abs(v) >= halfway)
                {
                    v = pair.Second * Math.Sign(v);
                    break;
                }
            }

            //okay, we've fixed it to be out of the ranges.  Now...
            //find out if it's greater than the max or less than the minimum, if so, set it to one of those.
            if (Math.Abs(v) > m_AllSteps.MaxSpeed)
            {
                v = m_AllSteps.MaxSpeed * Math.Sign(v);
            }
            if (v < m_AllSteps.ReverseSpeedLimit)
            {
                v = m_AllSteps.ReverseSpeedLimit;
            }
            if (Math.Abs(v) < m_AllSteps.MinSpeed)
            {
                v = m_AllSteps.MinSpeed * Math.Sign(v);
            }
            return v;    
        }
        /// <summary>
        /// Gets or sets the AccelerateTime of the step.  To get the graph values, use the AccelTime_Graph property
        /// </summary>
        [DisplayIndex(4)]
        [MyDisplayName("AccelTIme")]
        public double AccelTime
        {
            get
            {
                int nStepAccelTime = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 2;
                if (IsStepParamUsed(4))
                {
                    return Double.Parse(m_Wizard.GetCachedParameter(0, nStepAccelTime).Value);
                }
                return Double.Parse(m_Wizard.GetCachedParameter(0, nStepAccelTime).DriveEngineeringValue);
            }
            set
            {
                int nStepAccelTime = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 2;
                CachedParameter AccelTmpVar = m_Wizard.GetCachedParameter(0, nStepAccelTime);
                structParameterDescriptorAttributes pda;
                if (AccelTmpVar.GetDescriptorAttributes(out pda) == 0)
                {
                    // The branches here are the reverse of the Velocity setter. The descriptor's
                    // decimal digits are used only when GetDescriptorAttributes returns non-zero,
                    // and a return of 0 writes two decimals.
                    AccelTmpVar.SetValue(value.ToString("F2"));
                }
                else
                {
                    AccelTmpVar.SetValue(value.ToString("F" + pda.nParameterDecimalDigits.ToString()));
                }
            }
        }
        /// <summary>
        /// Gets the actual Graph Accel Time for the step
        /// </summary>
        [Browsable(false)]
        public double AccelTime_Graph
        {
            get
            {
                double AccelTime_val = AccelTime;
                // Clamps the time to the range 0 to AccelMax before the FVC check.
                AccelTime_val = Math.Max(0, AccelTime_val);
                AccelTime_val = Math.Min(AccelTime_val, m_AllSteps.AccelMax);
                if (m_AllSteps.MotorControl == MotorControlTypes.FVC_Vector)
                {
                    // Under FVC vector control, the ramp MaxSpeed/AccelTime may not be steeper
                    // than BaseSpeed/TotalInertia. If it is, the time is raised to
                    // MaxSpeed*TotalInertia/BaseSpeed. For example, MaxSpeed 60, inertia 0.5 and
                    // base 30 give a floor of 1.0 s. An accel time of 0 makes the speed infinite,
                    // so it also lands on that floor.
                    double tmpVarTime = m_AllSteps.BaseSpeed_InSpeedUnits / m_AllSteps.TotalInertia; 
                    double speed = m_AllSteps.MaxSpeed / AccelTime_val;
                    if (speed > tmpVarTime)
                    {
                        AccelTime_val = m_AllSteps.MaxSpeed * m_AllSteps.TotalInertia / m_AllSteps.BaseSpeed_InSpeedUnits;
                        m_ErrorStrings[ErrorIconUpdateKey.AccelTimeInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.AccelBelowTotalInertia, Environment.NewLine, AccelTime_val.ToString("F2"));
                    }
                }
                return AccelTime_val;
            }
        }
        /// <summary>
        /// Gets or sets the DecelerateTime of the step.  To get the graph values, use the DecelTime_Graph property
        /// </summary>
        [DisplayIndex(5)]
        [MyDisplayName("DecelTime")]
        public double DecelTime
        {
            get
            {
                int nStepDecelTime = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 3;
                if (IsStepParamUsed(5))
                {
                    return Double.Parse(m_Wizard.GetCachedParameter(0, nStepDecelTime).Value);
                }
                return Double.Parse(m_Wizard.GetCachedParameter(0, nStepDecelTime).DriveEngineeringValue);
            }
            set
            {
                int nStepDecelTime = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 3;
                CachedParameter DecelTimetmpVar = m_Wizard.GetCachedParameter(0, nStepDecelTime);
                structParameterDescriptorAttributes pda;
                if (DecelTimetmpVar.GetDescriptorAttributes(out pda) == 0)
                {
                    DecelTimetmpVar.SetValue(value.ToString("F2"));
                }
                else
                {
                    DecelTimetmpVar.SetValue(value.ToString("F" + pda.nParameterDecimalDigits.ToString()));
                }
            }
        }
        /// <summary>
        /// Gets the actual Graph DecelTime for the step
        /// </summary>
        [Browsable(false)]
        public double DecelTime_Graph
        {
            get
            {
                double tmpVar2 = DecelTime;
                tmpVar2 = Math.Max(0, tmpVar2);
                tmpVar2 = Math.Min(tmpVar2, m_AllSteps.DecelMax);
                return tmpVar2;
            }
        }
        /// <summary>
        /// Gets or sets the Value of the step.   To get the graph values, use the Value_Graph property.
        /// <para/> !WARNING!  When pulling the VALUE of a digital input or parameter, the value may not be correct.
        ///   It may need to be converted from it's parameter instead. 
        /// </summary>
        [DisplayIndex(2)]
        [MyDisplayName("Value")]
        public double Value
        {
            get
            {
                int nStepValue = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 4;
                string unchecked_value = "";
                if (IsStepParamUsed(2))
                {
                    unchecked_value = m_Wizard.GetCachedParameter(0, nStepValue).Value;
                }
                else
                {
                    unchecked_value = m_Wizard.GetCachedParameter(0, nStepValue).DriveEngineeringValue;
                }
                double checked_value = 0;
                bool convert = Double.TryParse(unchecked_value, out checked_value);
                // int_equal checks whether the number is whole, within 0.001. It is computed
                // before the parse result is checked, and if parsing fails checked_value is 0.
                int int_value = (int)checked_value;
                bool int_equal = Math.Abs((long)int_value) > Math.Abs(checked_value) - 0.001;
                if (!convert)
                {
                    // A value that is not a number records the error and returns 0 straight away,
                    // so none of the per-type checks run.
                    m_ErrorStrings[ErrorIconUpdateKey.ValueError] = global::PF700VCProfileWizard.My.Resources.Resources.Value_Not_Number_Error;
                    return checked_value;
                }
                switch (this.StepType)
                {
                    case StepTypeEnums.Vel_Time:
                    case StepTypeEnums.Vel_TimeBlend:
                        //error if Value less than 0
                        if (checked_value < 0)
                            m_ErrorStrings[ErrorIconUpdateKey.ValueError] = global::PF700VCProfileWizard.My.Resources.Resources.Value_Time_Error;
                        break;
                    case StepTypeEnums.Vel_DigInput:
                        //error if Value is not an integer, less than 1, greater than 6, or not a Programmable Input
                        if (!int_equal || int_value < 1 || int_value > 6)
                        {
                            m_ErrorStrings[ErrorIconUpdateKey.ValueError] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.Value_DigIn_Error, unchecked_value);
                        }
                        else
                        {
                            //we know it's a number and in the right range.  Now make sure it's a programmable input
                            CachedParameter DigInTmpVar = m_Wizard.GetCachedParameter(m_Wizard.PortNumber, 360 + int_value);
                            // Digital input n is set up by drive parameter 360+n. The input only
                            // counts when that parameter holds enum value 57. If not, the message
                            // shows both the found text and the expected enum text.
                            if (DigInTmpVar.InternalValue != 57)
                            {
                                string foundtext = "";
                                string correcttext = "";
                                m_Wizard.DeviceAccessObj.GetEnumText(m_Wizard.PortNumber, 360 + int_value, DigInTmpVar.InternalValue, out foundtext);
                                m_Wizard.DeviceAccessObj.GetEnumText(m_Wizard.PortNumber, 360 + int_value, 57, out correcttext);
                                m_ErrorStrings[ErrorIconUpdateKey.ValueError] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.DigInNotProfInput, foundtext, correcttext);
                            }
                        }
                        break;
                    case StepTypeEnums.Vel_ParamLevel://Vel during param
                        //error if Value is not an integer, the absolute value of which is not one of 1-AllSteps.LastParameter.
                        if (!int_equal || int_value < -m_AllSteps.LastParameter || int_value > m_AllSteps.LastParameter || Math.Abs(int_value) < 1)
                        {
                            m_ErrorStrings[ErrorIconUpdateKey.ValueError] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.Value_Param_Error, unchecked_value);
                            break;
                        }
                        break;
                    case StepTypeEnums.Vel_End:
                        break;
                }
                //return
                return checked_value;
            }
            set
            {
                int nStepValue = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 4;
                CachedParameter ValuetmpVar = m_Wizard.GetCachedParameter(0, nStepValue);
                structParameterDescriptorAttributes pda;
                if (ValuetmpVar.GetDescriptorAttributes(out pda) == 0)
                {
                    ValuetmpVar.SetValue(value.ToString("F2"));
                }
                else
                {
                    ValuetmpVar.SetValue(value.ToString("F" + pda.nParameterDecimalDigits.ToString()));
                }
            }
        }
        /// <summary>
        /// Gets the graph version of the Step Value
        /// </summary>
        [Browsable(false)]
        public double Value_Graph
        {
            get
            {
                double v = this.Value;
                // Every type is first clamped to the ValueMin to ValueMax range, and then a rule
                // for its type is applied on top.
                v = Math.Max(v, m_AllSteps.ValueMin);
                v = Math.Min(v, m_AllSteps.ValueMax);
                switch (this.StepType)
                {
                    case StepTypeEnums.Vel_Time:
                    case StepTypeEnums.Vel_TimeBlend:
                        v = Math.Max(0, v);
                        break;
                    case StepTypeEnums.Vel_DigInput:
                        v = Math.Max(1, v);
                        v = Math.Min(6, v);
                        break;
                    case StepTypeEnums.Pos_EncoderIncr:
                    case StepTypeEnums.Vel_EncoderIncrBlend:
                    case StepTypeEnums.Pos_EncoderAbs:
                        // Encoder targets are graphed with two decimals.
                        v = Math.Round(v,2);
                        break;
                }
                return v;
            }
        }
        /// <summary>
        /// Gets or sets the Dwell of the step.  To get the graph values, use the Dwell_Graph property
        /// </summary>
        [DisplayIndex(6)]
        [MyDisplayName("Dwell")]
        public double Dwell
        {
            get
            {
                int nStepDwellInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 5;
                double ret;
                if (IsStepParamUsed(6))
                {
                    ret = Double.Parse(m_Wizard.GetCachedParameter(0, nStepDwellInfo).Value);
                }
                else
                {
                    ret = Double.Parse(m_Wizard.GetCachedParameter(0, nStepDwellInfo).DriveEngineeringValue);
                }
                if (this.StepType == StepTypeEnums.Vel_ParamLevel)
                {
                    // The dwell limits are checked only when the step value holds no error,
                    // because it names the parameter whose range is used.
                    if ((!m_ErrorStrings.ContainsKey(ErrorIconUpdateKey.ValueError) || String.IsNullOrEmpty(m_ErrorStrings[ErrorIconUpdateKey.ValueError])))
                    {
                        int mutableParam = (int)Math.Abs(Value_Graph);

                        // A parameter number outside 1 to LastParameter has no description to
                        // read, so the raw dwell is returned.
                        if ((mutableParam < 1) || (mutableParam > (int)m_AllSteps.LastParameter))
                        {
                            return ret;
                        }
                        double DwellUpperLimit = 0;
                        double DwellLowerLimit = 0;
                        // This converts the parameter's raw min/max into engineering units: (raw +
                        // offset) * base * multiplier / divisor / 10^decimals. For example, raw
                        // 1000 with offset 0, base, multiplier and divisor 1, and 1 decimal gives
                        // 100.0.
                        DwellLowerLimit = ((double)DwellParameterInfo.nMinValue + DwellParameterInfo.nOffset) * (ushort)DwellParameterInfo.nBase * (ushort)DwellParameterInfo.nMultiplier / (ushort)DwellParameterInfo.nDivisor / Math.Pow(10, DwellParameterInfo.descriptorAttributes.nParameterDecimalDigits);
                        DwellUpperLimit = ((double)DwellParameterInfo.nMaxValue + DwellParameterInfo.nOffset) * (ushort)DwellParameterInfo.nBase * (ushort)DwellParameterInfo.nMultiplier / (ushort)DwellParameterInfo.nDivisor / Math.Pow(10, DwellParameterInfo.descriptorAttributes.nParameterDecimalDigits);
                        // The sign of the value picks the message. A negative value with the dwell
                        // at or below the lower limit, or a positive value at or above the upper
                        // limit, gives the first message. The opposite pairings give the second.
                        if (((ret <= DwellLowerLimit) && (Value_Graph < 0)) || ((ret >= DwellUpperLimit) && (Value_Graph > 0)))
                        {
                            m_ErrorStrings[ErrorIconUpdateKey.DwellInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.DwellAsParamOutOfRange, DwellParameterInfo.strName, DwellLowerLimit, DwellUpperLimit, Environment.NewLine);
                        }
                        else if (((ret <= DwellLowerLimit) && (Value_Graph > 0)) || ((ret >= DwellUpperLimit) && (Value_Graph < 0)))
                        {
                            m_ErrorStrings[ErrorIconUpdateKey.DwellInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.DwellAsParamOutOfRange1, DwellParameterInfo.strName, DwellLowerLimit, DwellUpperLimit, Environment.NewLine);
                        }
                    }
                }
                return ret;
            }
            set
            {
                int nStepDwellInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 5;
                CachedParameter DwelltmpVar = m_Wizard.GetCachedParameter(0, nStepDwellInfo);
                // A dwell outside the engineering min/max is dropped without any error.
                if (value < Double.Parse(DwelltmpVar.piEng.strEngMinValue) || value > Double.Parse(DwelltmpVar.piEng.strEngMaxValue)) return;
                structParameterDescriptorAttributes pda;
                if (DwelltmpVar.GetDescriptorAttributes(out pda) == 0)
                {
                    DwelltmpVar.SetValue(value.ToString("F2"));
                }
                else
                {
                    DwelltmpVar.SetValue(value.ToString("F" + pda.nParameterDecimalDigits.ToString()));
                }
            }
        }
        /// <summary>
        /// Gets the graph version of the DWell
        /// </summary>
        [Browsable(false)]
        public double Dwell_Graph
        {
            get
            {
                double v = this.Dwell;
                StepTypeEnums stepType = this.StepType;
                // For the parameter-level type, the dwell is a level compared against a parameter,
                // not a time, so it is not clamped to the range 0 to DwellMax.
                if (stepType != StepTypeEnums.Vel_ParamLevel)
                {
                    v = Math.Max(0, v);
                    v = Math.Min(v, m_AllSteps.DwellMax);
                }
                return v;
            }
        }
        /// <summary>
        /// Gets or sets the Batch of the step
        /// </summary>
        [DisplayIndex(7)]
        [MyDisplayName("Batch")]
        public int Batch
        {
            get
            {
                int nStepBatchInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 6;
                int temp;
                if (IsStepParamUsed(7))
                {
                    temp = m_Wizard.GetCachedParameter(0, nStepBatchInfo).InternalValue;
                }
                else
                {
                    temp = m_Wizard.GetCachedParameter(0, nStepBatchInfo).DriveInternalValue;
                }
                // A repeat count of 0 is flagged only for step types that use Batch. Reading this
                // property also clears BatchInfo for the other types.
                if (AllStepsInformation.IsParameterUsed(this.StepType, StepParamEnums.Batch) && temp == 0)
                {
                    m_ErrorStrings[ErrorIconUpdateKey.BatchInfo] = global::PF700VCProfileWizard.My.Resources.Resources.NumTimesRepeat_0;
                }
                else
                {
                    m_ErrorStrings[ErrorIconUpdateKey.BatchInfo] = "";
                }
                return temp;
            }
            set
            {
                int nStepBatchInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 6;
                CachedParameter BatchtmpVar = m_Wizard.GetCachedParameter(0, nStepBatchInfo);
                // A value outside the parameter's range is dropped without any error.
                if (value < BatchtmpVar.pi.nMinValue || value > BatchtmpVar.pi.nMaxValue) return;
                BatchtmpVar.SetInternalValue(value);
            }
        }
        /// <summary>
        /// Gets or sets the Next Step of the step in terms of the TStepInfo Class.  To get the graph values, use the NextStep_int property
        /// </summary>
        [Browsable(false)]
        public StepInfo NextStep
        {
            get
            {
                if (m_AllSteps.Steps == null) return null;
                int nStepNextStepInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;
                int nextStep = m_Wizard.GetCachedParameter(0, nStepNextStepInfo).InternalValue;
                //sometimes the order of the steps is being messed - make sure the parameter we're looking at is a valid step
                if (nextStep <= 0 || nextStep > m_AllSteps.Steps.Count) return null;
                if (this.StepType == StepTypeEnums.Pos_EndHoldPos ||
                    this.StepType == StepTypeEnums.Vel_Invalid) return null;
                // Step numbers are 1-based, so the list index is one less.
                return m_AllSteps.Steps[nextStep - 1];
            }
            set
            {
                if (value != null)
                {
                    int nStepNextStepInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;
                    m_Wizard.GetCachedParameter(0, nStepNextStepInfo).SetInternalValue(value.Step);
                }
                else
                {
                    int nStepNextStepInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;
                    CachedParameter dynNextStepVar = m_Wizard.GetCachedParameter(0, nStepNextStepInfo);
                    //if it's 0 then set it to Nothing / null
                    dynNextStepVar.SetInternalValue(-1);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Next Step of the step, in terms of the parameter of the next step.  
        /// <para/> !!! Use NextStep to get the StepInfo class of the Next Step !!!
        /// </summary>
        [DisplayIndex(8)]
        [MyDisplayName("NextStep")]
        public int NextStep_int
        {
            get
            {
                int nStepNextStepInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;
                if (IsStepParamUsed(8))
                {
                    return m_Wizard.GetCachedParameter(0, nStepNextStepInfo).InternalValue;
                }
                return m_Wizard.GetCachedParameter(0, nStepNextStepInfo).DriveInternalValue;
            }
            set
            {
                int nStepNextStepInfo = FirstStepFirstParam + (m_nStepNum - 1) * StepParamSeperation + 7;
                CachedParameter NextTmpVar = m_Wizard.GetCachedParameter(0, nStepNextStepInfo);
                if (value < NextTmpVar.pi.nMinValue || value > NextTmpVar.pi.nMaxValue) return;
                NextTmpVar.SetInternalValue(value);
            }
        }
        #endregion
        /// <summary>
        /// Gets the velocity value before the graph clipping, the the velocity value at the end of this step.
        /// </summary>
        [Browsable(false)]
        public double EndVelocity
        {
            get
            {
                return m_EndVelocity;
            }
        }
        /// <summary>
        /// Gets the previous step in the list of steps in the execution order
        /// </summary>
        [Browsable(false)]
        public StepInfo PrevStep
        {
            get
            {
                return m_AllSteps.GetPrevStepInExecuteOrder(this);
            }
        }
        /// <summary>
        /// Gets whether the curretn step uses positioning mode instead of velocity mode
        /// </summary>
        [Browsable(false)]
        public bool PositioningUsed
        {
            get
            {
                switch (this.StepType)
                {
                    case StepTypeEnums.Pos_EncoderIncr:
                    case StepTypeEnums.Vel_EncoderIncrBlend:
                    case StepTypeEnums.Pos_EncoderAbs:
                    case StepTypeEnums.Pos_EndHoldPos:
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Gets the dwell parameter if it is a parameter - Value_Graph
        /// </summary>
        [Browsable(false)]
        public structFullParameterInfo DwellParameterInfo
        {
            get
            {
                // Caches the description of the parameter named by |Value_Graph|. The drive is
                // queried again only when that number changes.
                int val = (int)Math.Abs(Value_Graph);
                if (val == m_DwellParam) return m_DwellParamInfo;
                m_DwellParam = val;
                m_Wizard.DeviceAccessObj.GetFullParameterDescription(new ParameterID(m_Wizard.PortNumber, m_DwellParam, (ParameterType)1), out m_DwellParamInfo);
                return m_DwellParamInfo;
            }
        }
        /// <summary>
        /// Gets the dictionary of error strings
        /// </summary>
        [Browsable(false)]
        public Dictionary<ErrorIconUpdateKey, string> ErrorStrings
        {
            get
            {
                return m_ErrorStrings;
            }
        }
        #endregion
        #endregion
        #region Constructor
        public StepInfo(int StepNumber, PF700VC_ProfileWizard Wizard, AllStepsInformation AllSteps,
            EventHandler<StepInfoEventArgs> endVelocityChanged, EventHandler<StepInfoEventArgs> nextStepChanged)
        {
            //set the step number
            m_nStepNum = StepNumber;

            //set the other variables
            m_Wizard = Wizard;
            m_AllSteps = AllSteps;
            EndVelocityChanged = endVelocityChanged;
            NextStepChanged = nextStepChanged;
            m_PointsCalculator = new VelPosCalculator(m_AllSteps, this);
            //add an event handler so whenever a cached parameter that is used changes, one of the errors will change

            for (int nIndex = 0, loopTo = 7; nIndex <= loopTo; nIndex++)
            {
                // Subscribes to the eight parameters of this step's block, offsets 0 through 7, so
                // that any change recalculates the step.
                Wizard.GetCachedParameter(new ParameterID(Wizard.PortNumber, FirstStepFirstParam + nIndex + StepParamSeperation * (m_nStepNum - 1), (ParameterType)1)).ParameterValue_IDChangeEvent += CP_StepValChangeEvent;
            }
            // Parameters 413, 708 and 79 also trigger a recalculation of this step.
            Wizard.GetCachedParameter(new ParameterID(Wizard.PortNumber, 413, (ParameterType)1)).ParameterValue_IDChangeEvent += CP_StepValChangeEvent;
            Wizard.GetCachedParameter(new ParameterID(Wizard.PortNumber, 708, (ParameterType)1)).ParameterValue_IDChangeEvent += CP_StepValChangeEvent;
            Wizard.GetCachedParameter(new ParameterID(Wizard.PortNumber, 79, (ParameterType)1)).ParameterValue_IDChangeEvent += CP_StepValChangeEvent;


            //and fill our internal values
            m_IntraStepVelocity = new List<List<PointF>>();
            m_IntraStepPosition = new List<List<PointF>>();
            // Six lists for each curve, one for each IntraStepParts entry, from PreviousStep to
            // NextStep.
            for (int index = 0, loopTo1 = 5; index <= loopTo1; index++)
            {
                m_IntraStepVelocity.Add(new List<PointF>());
                m_IntraStepPosition.Add(new List<PointF>());
            }

            // The step is calculated as soon as it is built, so the graph lists are filled before
            // first use.
            CalculateInfo();
        }
        #endregion
        #region Functions
        /// <summary>
        /// Function to determine whether a DisplayIndex property should be displayed (if the cellType has that parameter as a default parameter
        /// </summary>
        /// <param name="DisplayIndex">The Display Index</param>
        /// <returns>True or False</returns>
        public bool IsStepParamUsed(int DisplayIndex)
        {
            StepParamEnums Param;
            switch (DisplayIndex)
            {
                case 0:
                case 1:
                    return true;
                case 2:
                    Param = StepParamEnums.Value;
                    break;
                case 3:
                    Param = StepParamEnums.Velocity;
                    break;
                case 4:
                    Param = StepParamEnums.AccelTime;
                    break;
                case 5:
                    Param = StepParamEnums.DecelTime;
                    break;
                case 6:
                    Param = StepParamEnums.Dwell;
                    break;
                case 7:
                    Param = StepParamEnums.Batch;
                    break;
                case 8:
                    Param = StepParamEnums.Next;
                    break;
                default:
                    return false;
            }
            return AllStepsInformation.IsParameterUsed(this.StepType, Param);
        }
        /// <summary>
        /// Needed to be able to un-drag changes with the shift+control+down change, we need to be able to revert to the pre-dragged amounts - This function should be called when a drag is started, the mouse down
        /// </summary>
        internal void SaveForDragging(int step)
        {
            m_PreDrag_Accel = AccelTime_Graph;
            m_PreDrag_Decel = DecelTime_Graph;
            if (step < 0) return;
            if (step == 1)
            {
                if (this.PrevStep != null)
                {
                    m_PreDrag_StartVel = this.PrevStep.EndVelocity;
                }
                else
                {
                    m_PreDrag_StartVel = 0;
                }
                m_PreDrag_EndVel = m_UsedGraphVelocity;
            }
            else
            {
                m_PreDrag_StartVel = m_UsedGraphVelocity;
                m_PreDrag_EndVel = this.EndVelocity;
            }
        }
        /// <summary>
        /// Function that sets up (or re-computes) the internal parameters - this function makes no changes to the parameter list or
        /// to the cached parameters. NOTE - The CachedParameter list must be up to date beforehand!
        /// </summary>
        internal void  CalculateInfo()
        {
            //see if the next step has changed, in which case we should signal that the profile needs to be sorted
            if (m_AllSteps.GetIsStepUsed(this) == true)
            {
                // A change of next step raises NextStepChanged, and only for steps that are used.
                // m_nOldNextStep is -1 when there was no next step before.
                if (this.NextStep != null || m_nOldNextStep != -1)
                {
                    if (m_nOldNextStep != -1 && this.NextStep == null || m_nOldNextStep != this.NextStep.Step)
                    {
                        if (this.NextStep == null)
                        {
                            m_nOldNextStep = -1;
                        }
                        else
                        {
                            m_nOldNextStep = this.NextStep.Step;
                        }
                        NextStepChanged(this, new StepInfoEventArgs(this));
                    }
                }
            }
            //get all of the error icon keys in an array so we can edit the dictionary
            ErrorIconUpdateKey[] arrKeys = new ErrorIconUpdateKey[m_ErrorStrings.Keys.Count];
            m_ErrorStrings.Keys.CopyTo(arrKeys, 0);
            //drop the empty messages and clear the others
            foreach (ErrorIconUpdateKey key in arrKeys)
            {
                // Keys that were already empty are removed, and non-empty ones are blanked. So a
                // key that had a message last time stays as "", and the event below still reports
                // it so its icon can clear.
                if (String.IsNullOrEmpty(m_ErrorStrings[key]))
                {
                    m_ErrorStrings.Remove(key);
                }
                else
                {
                    m_ErrorStrings[key] = "";
                }
            }
            bool endVelChanged = false;
            switch (this.StepType)
            {
                case StepTypeEnums.Vel_Time:
                case StepTypeEnums.Vel_TimeBlend:
                    endVelChanged = CalculateInfo_VelTime();
                    break;
                case StepTypeEnums.Vel_DigInput://Vel During DigIn
                case StepTypeEnums.Vel_ParamLevel://Vel During Param
                    endVelChanged = CalculateInfo_VelDigParam();
                    break;
                case StepTypeEnums.Pos_EncoderIncr:
                case StepTypeEnums.Pos_EncoderAbs:
                    endVelChanged = CalculateInfo_VelPos_IncAbs();
                    break;
                case StepTypeEnums.Vel_End:
                    endVelChanged = CalculateInfo_VelEnd();
                    break;
                case StepTypeEnums.Pos_EndHoldPos:
                    endVelChanged = CalculateInfo_PosEnd();
                    break;
                case StepTypeEnums.Vel_EncoderIncrBlend:
                    endVelChanged = CalculateInfo_VelPos_EndIncBlend();
                    break;
            }

            // Moving out of an end or invalid type, or between velocity and positioning types,
            // changes how the next step starts. So those moves force EndVelocityChanged even when
            // the speed value is equal.
            if (m_PrevStepType == StepTypeEnums.Vel_Invalid ||
                m_PrevStepType == StepTypeEnums.Pos_EndHoldPos)
            {
                endVelChanged = true;
            }
            else if (m_PrevStepType == StepTypeEnums.Pos_EncoderAbs ||
                    m_PrevStepType == StepTypeEnums.Pos_EncoderIncr)
            {
                if (this.StepType != StepTypeEnums.Pos_EncoderAbs &&
                   this.StepType != StepTypeEnums.Pos_EncoderIncr)
                {
                    endVelChanged = true;
                }
            }
            else
            {
                if ((this.StepType == StepTypeEnums.Pos_EncoderAbs) ||
                    (this.StepType == StepTypeEnums.Pos_EncoderIncr))
                {
                    endVelChanged = true;
                }
            }

            //once all calculations are made, send the error icon update event if there is any news...
            if (m_ErrorStrings.Keys.Count > 0 && ErrorIconUpdateEvent != null)
            {
                ErrorIconUpdateEvent(this, new ErrorIconUpdateEventArgs(m_ErrorStrings));
            }
            //only tell the next step to recalculate it if our graph amount changed
            if (endVelChanged)
            {
                EndVelocityChanged(this, new StepInfoEventArgs(this));
            }

            //call the last event handler to say all of the graph points have been updated
            if (StepGraphPointsUpdated != null)
            {
                StepGraphPointsUpdated(this, new EventArgs());
            }
            //save our settings for next time (compare for the vel/accel changes)
            m_PrevStepType = this.StepType;
        }
        /// <summary>
        /// Function that calculates the information for the Vel Encoder Incr Blend step type
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_VelPos_EndIncBlend()
        {
            // Reading these getters looks unused, but it fills the Info messages that the getters
            // write as side effects after CalculateInfo has cleared them.
            double tmpVar = Velocity_Graph;
            double tmpVar2 = DecelTime_Graph;
            double tmpVar3 = AccelTime_Graph;
            double tmpVar4 = Value_Graph;
            //need to see if this is different from the last time
            bool changed = false;

            //do the calculations
            if (!m_PointsCalculator.DoCalculations(out m_IntraStepVelocity, out m_IntraStepPosition, out m_UsedGraphVelocity))
                m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = global::PF700VCProfileWizard.My.Resources.Resources.NoReachPos;

            if(m_EndVelocity != m_UsedGraphVelocity)
                changed = true;
            m_EndVelocity = m_UsedGraphVelocity;
            return changed;
        }
        /// <summary>
        /// Function that calculates the information for the Vel PosIncAbs step type
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_VelPos_IncAbs()
        {
            // These reads are kept for their side effects, which fill the Info messages.
            double tmpVar = Velocity_Graph;
            double tmpVar2 = DecelTime_Graph;
            double tmpVar3 = AccelTime_Graph;
            double tmpVar4 = Dwell_Graph;
            double tmpVar5 = Value_Graph;
            if (this.StepType == StepTypeEnums.Pos_EncoderIncr)
            {
                // Reading Batch updates the repeat-count message.
                int i = Batch;
            }
            //need to see if this is different from the last time
            bool changed = false;
            if (m_EndVelocity != 0)
                changed = true;
            // Incremental and absolute moves always end at zero speed.
            m_EndVelocity = 0;

            //do the calculations
            if (!m_PointsCalculator.DoCalculations(out m_IntraStepVelocity, out m_IntraStepPosition, out m_UsedGraphVelocity))
                m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = global::PF700VCProfileWizard.My.Resources.Resources.NoReachPos;
            return changed;
        }
        /// <summary>
        /// Function that calculates the information for the VelDigParam steps
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_VelDigParam()
        {
            //need to see if this is different from the last time
            bool changed = false;
            double VelTmpVar = Velocity_Graph;
            m_UsedGraphVelocity = VelTmpVar;
            double DecTmpVar = DecelTime_Graph;
            double AccelTmpVar = AccelTime_Graph;
            double DwellTmpVar = Dwell_Graph;
            double ValTmpVar = Value_Graph;

            //calculate the intrastep positions...
            List<PointF> cons1;

            double start = 0;
            if (this.PrevStep != null) start = this.PrevStep.EndVelocity;

            // This ramps from the previous step's end speed to this step's speed.
            cons1 = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, start, VelTmpVar, AccelTmpVar, DecTmpVar);

            if(m_EndVelocity != VelTmpVar)
                changed = true;
            m_EndVelocity = VelTmpVar;

            m_IntraStepVelocity[1] = cons1;
            m_IntraStepPosition[1].Clear();

            //now that the precalcs have been figured out, do it for the regular points

            m_IntraStepVelocity[2].Clear();
            m_IntraStepPosition[2].Clear();
            m_IntraStepVelocity[2].Add(new PointF(0, (float)VelTmpVar));
            // The hold runs while the input or parameter condition is waiting, so it is drawn at
            // least 5 seconds long or as long as the ramp.
            float neededTime = (float)Math.Max(5f, cons1[cons1.Count - 1].X);
            m_IntraStepVelocity[2].Add(new PointF(neededTime, (float)VelTmpVar));

            m_IntraStepVelocity[3].Clear();
            m_IntraStepPosition[3].Clear();
            m_IntraStepPosition[3].Add(new PointF(0, (float)VelTmpVar));

            m_IntraStepVelocity[4].Clear();
            m_IntraStepPosition[4].Clear();
            // For the parameter-level type the dwell is not a time, so only a start point is
            // drawn.
            if (this.StepType == StepTypeEnums.Vel_ParamLevel)
                m_IntraStepVelocity[4].Add(new PointF(0, (float)VelTmpVar));
            else
            {
                m_IntraStepVelocity[4].Add(new PointF(0, (float)VelTmpVar));
                m_IntraStepVelocity[4].Add(new PointF((float)DwellTmpVar, (float)VelTmpVar));
            }

            m_IntraStepVelocity[0].Clear();
            m_IntraStepPosition[0].Clear();
            m_IntraStepVelocity[0].Add(new PointF(0, (float)start));
            m_IntraStepVelocity[5].Clear();
            m_IntraStepPosition[5].Clear();
            m_IntraStepVelocity[5].Add(new PointF(0, (float)m_EndVelocity));
            return changed;
        }
        /// <summary>
        /// Function that calculates the information for the Pos End step types
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_PosEnd()
        {
            // Fixed height used to draw the held position.
            float jog_degree_holder = 10;
            // A positioning end expects the previous step to be an encoder move. Any other
            // previous step is flagged, but the points are still built.
            if (this.PrevStep != null && this.PrevStep.StepType != StepTypeEnums.Pos_EncoderAbs && this.PrevStep.StepType != StepTypeEnums.Pos_EncoderIncr)
            {
                //error - only END VELOCITY works in this situation
                m_ErrorStrings[ErrorIconUpdateKey.StepTypeError] = global::PF700VCProfileWizard.My.Resources.Resources.WrongEnd_pos;
            }
            //3 intrasteps from the velocity...
            m_IntraStepVelocity[0].Clear();
            m_IntraStepVelocity[0].Add(new PointF(0, 0));
            //and 3 from the position
            m_IntraStepPosition[0].Clear();
            m_IntraStepPosition[0].Add(new PointF(0, jog_degree_holder));

            //also clear the other pieces
            m_IntraStepVelocity[1].Clear();
            m_IntraStepVelocity[1].Add(new PointF(0, 0));
            m_IntraStepPosition[1].Clear();
            m_IntraStepPosition[1].Add(new PointF(0, jog_degree_holder));

            m_IntraStepVelocity[2].Clear();
            m_IntraStepVelocity[2].Add(new PointF(0, 0));
            m_IntraStepPosition[2].Clear();
            m_IntraStepPosition[2].Add(new PointF(0, jog_degree_holder));

            m_IntraStepVelocity[3].Clear();
            m_IntraStepVelocity[3].Add(new PointF(0, 0));
            m_IntraStepPosition[3].Clear();
            m_IntraStepPosition[3].Add(new PointF(0, jog_degree_holder));

            //and start and end vel must be set
            m_IntraStepVelocity[4].Clear();
            m_IntraStepVelocity[4].Add(new PointF(0, 0));
            m_IntraStepVelocity[4].Add(new PointF((float)Dwell_Graph, 0));
            //and dwell must be set
            m_IntraStepPosition[4].Clear();
            m_IntraStepPosition[4].Add(new PointF(0, jog_degree_holder));
            m_IntraStepPosition[4].Add(new PointF((float)Dwell_Graph, jog_degree_holder));

            m_IntraStepVelocity[5].Clear();
            m_IntraStepVelocity[5].Add(new PointF(0, (float)m_EndVelocity));

            m_IntraStepPosition[5].Clear();
            m_IntraStepPosition[5].Add(new PointF(0, jog_degree_holder));
            // The end velocity is never changed here, so this never reports a change.
            return false;
        }
        /// <summary>
        /// Function that calculates the information for the END Velocity step types
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_VelEnd()
        {
            // This holds the decel time, which is passed as the ramp-down time.
            double VelTmpVar = DecelTime_Graph;
            double start = 0;
            if (this.PrevStep != null) start = this.PrevStep.EndVelocity;
            if (this.PrevStep != null)
            {
                // A velocity end after an encoder move is flagged, because that move ends at zero
                // speed.
                if (this.PrevStep.StepType == StepTypeEnums.Pos_EncoderAbs || this.PrevStep.StepType == StepTypeEnums.Pos_EncoderIncr)
                {
                    m_ErrorStrings[ErrorIconUpdateKey.StepTypeError] = global::PF700VCProfileWizard.My.Resources.Resources.WrongEnd_vel;
                }
            }
            m_UsedGraphVelocity = start;
            // Ramps from the previous end speed down to 0 using decel.
            List<PointF> RampDown = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, start, 0, 0, VelTmpVar);

            m_IntraStepVelocity[1].Clear();
            m_IntraStepPosition[1].Clear();
            m_IntraStepVelocity[1].Add(new PointF(0, (float)start));

            m_IntraStepVelocity[2].Clear();
            m_IntraStepPosition[2].Clear();
            m_IntraStepVelocity[2].Add(new PointF(0, (float)start));

            m_IntraStepVelocity[3] = RampDown;
            m_IntraStepPosition[3].Clear();

            m_IntraStepVelocity[4].Clear();
            m_IntraStepPosition[4].Clear();
            m_IntraStepVelocity[4].Add(new PointF(0, 0));
            m_IntraStepVelocity[4].Add(new PointF((float)Dwell_Graph, 0));

            m_EndVelocity = 0;

            m_IntraStepVelocity[0].Clear();
            m_IntraStepPosition[0].Clear();
            m_IntraStepVelocity[0].Add(new PointF(0, (float)start));

            m_IntraStepVelocity[5].Clear();
            m_IntraStepPosition[5].Clear();
            m_IntraStepVelocity[5].Add(new PointF(0, (float)m_EndVelocity));
            return false;
        }
        /// <summary>
        /// Function that calculates the information for the VelTime step types (Time or TimeBlend)
        /// </summary>
        /// <returns></returns>
        private bool CalculateInfo_VelTime()
        {
            //need to see if this is different from the last time
            bool changed = false;
            double VelTmpVar = Velocity_Graph;
            m_UsedGraphVelocity = VelTmpVar;
            double DecTmpVar = DecelTime_Graph;
            double AccelTmpVar = AccelTime_Graph;
            double TmpVar = Value_Graph;
            if (this.StepType == StepTypeEnums.Vel_Time)
            {
                int i = Batch;
            }

            double start = 0;
            if (this.PrevStep != null) start = this.PrevStep.EndVelocity;
            
            //calculate the intrastep positions...
            List<PointF> cons1 = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, start, VelTmpVar, AccelTmpVar, DecTmpVar);
            List<PointF> cons3;
            //also calculate the down part for Vel Time...
            if (this.StepType == StepTypeEnums.Vel_Time)
            {
                // Vel_Time ramps back down to 0 inside the step. The blend type stays at speed and
                // hands it to the next step.
                cons3 = GetVelAccelPoints(m_AllSteps.MaxSpeed, m_AllSteps.SCurve, VelTmpVar, 0, AccelTmpVar, DecTmpVar);
            }
            else
            {
                cons3 = new List<PointF>();
                cons3.Add(new PointF(0, (float)VelTmpVar));
            }
            double cons1Time = 0;//how long the first cons part takes
            double cons3Time = 0;//how long the second cons part takes
            //V_Dec and V_Acc cancel eachother out, so we don't matter about those
            if (cons1.Count > 0)
            {
                cons1Time += cons1[cons1.Count - 1].X;
            }
            if (cons3.Count > 0)
            {
                cons3Time += cons3[cons3.Count - 1].X;
            }

            //find out how much time we need to add in
            if (cons1Time + cons3Time > TmpVar)
            {
                //need to error
                if (Math.Round(cons1Time + cons3Time, 2) > Math.Round(TmpVar, 2))
                    m_ErrorStrings[ErrorIconUpdateKey.ValueInfo] = String.Format(global::PF700VCProfileWizard.My.Resources.Resources.NoSpeedInTime, Environment.NewLine, (cons1Time + cons3Time).ToString("F2"));
                TmpVar = cons1Time + cons3Time;
            }

            m_IntraStepVelocity[1] = cons1;
            m_IntraStepPosition[1].Clear();

            //now that the precalcs have been figured out, do it for the regular points
            m_IntraStepVelocity[2].Clear();
            m_IntraStepPosition[2].Clear();
            m_IntraStepVelocity[2].Add(new PointF(0, (float)VelTmpVar));
            // The hold fills whatever time is left after both ramps.
            m_IntraStepVelocity[2].Add(new PointF((float)(TmpVar - (cons1Time + cons3Time)), (float)VelTmpVar));

            m_IntraStepVelocity[3] = cons3;
            m_IntraStepPosition[3].Clear();

            m_IntraStepVelocity[4].Clear();
            m_IntraStepPosition[4].Clear();
            if (this.StepType == StepTypeEnums.Vel_Time)
            {
                m_IntraStepVelocity[4].Add(new PointF(0, 0));
                m_IntraStepVelocity[4].Add(new PointF((float)Dwell_Graph, 0));
            }
            else
            {
                m_IntraStepVelocity[4].Add(new PointF(0, (float)VelTmpVar));
            }
            if (this.StepType == StepTypeEnums.Vel_Time)
            {
                //0 speed at the end of this step - not changeable
                if(m_EndVelocity != 0)
                    changed = true;
                m_EndVelocity = 0;
            }
            else
            {
                //end speed at the end of this step = value at the end of the function
                if (m_EndVelocity != VelTmpVar)
                    changed = true;
                m_EndVelocity = VelTmpVar;
            }
            m_IntraStepVelocity[0].Clear();
            m_IntraStepPosition[0].Clear();
            m_IntraStepVelocity[0].Add(new PointF(0, (float)start));
            m_IntraStepVelocity[5].Clear();
            m_IntraStepPosition[5].Clear();
            m_IntraStepVelocity[5].Add(new PointF(0, (float)m_EndVelocity));
            return changed;
        }
        /// <summary>
        /// Function that finds a list of points describing a velocity graph between two points, using max speed, smoothness, and start/end
        /// velocity.  This does NOT include any points after Horizontal levels off.  The last point is when Horizontal levels off.
        /// </summary>
        /// <param name="MaxSpeed">The maximum speed</param>
        /// <param name="SCurve">The smoothness (SCurve Percentage)</param>
        /// <param name="StartVelocity">The starting velocity</param>
        /// <param name="EndVelocity">The ending velocity</param>
        /// <param name="AccelTime">The accel time</param>
        /// <param name="DecelTime">The decel time</param>
        /// <returns>A list of points that describes the currect graph</returns>
        static private List<PointF> GetVelAccelPoints(double MaxSpeed, double SCurve, double StartVelocity, double EndVelocity, double AccelTime, double DecelTime)
        {
            List<PointF> velocityPoints = new List<PointF>();
            List<PointF> rampsUpToSpeed;
            double RelativeTime = 0;
            double StepAccelTime;

            // A sign difference of 2 means the motion reverses through zero. It then ramps down to
            // 0 using decel and up to the new speed using accel.
            if (Math.Abs(Math.Sign(StartVelocity) - Math.Sign(EndVelocity)) == 2)
            {
                //over zero speed
                //Ramp Down
                StepAccelTime = MaxSpeed / DecelTime;
                // The time to reach zero is |start| / (MaxSpeed/DecelTime) plus the S-curve share,
                // DecelTime*SCurve. For example, start 30, MaxSpeed 60 and DecelTime 2 give 1 s,
                // and with SCurve 0.25 that becomes 1.5 s.
                RelativeTime += (Math.Abs((0 - StartVelocity) / StepAccelTime)) + DecelTime * SCurve;
                velocityPoints.AddRange(FixVelExcessSCurve(GetVelSCurvePoints(0, StartVelocity, DecelTime, SCurve, MaxSpeed, true, StartVelocity < 0), GetVelSCurvePoints(RelativeTime, 0, DecelTime, SCurve, MaxSpeed, false, StartVelocity < 0)));
                //Ramp up
                rampsUpToSpeed = GetVelSCurvePoints(RelativeTime, 0, AccelTime, SCurve, MaxSpeed, true, EndVelocity > 0);
                StepAccelTime = MaxSpeed / AccelTime;
                RelativeTime += (Math.Abs((EndVelocity - 0) / StepAccelTime)) + AccelTime * SCurve;
                velocityPoints.AddRange(FixVelExcessSCurve(rampsUpToSpeed, GetVelSCurvePoints(RelativeTime, EndVelocity, AccelTime, SCurve, MaxSpeed, false, EndVelocity > 0)));
            }
            else
            {
                // A ramp that grows in magnitude uses accel, and one that shrinks uses decel. A
                // start of 0 counts as same-sign, because Math.Sign(0) is 0.
                bool withAccel = (Math.Abs(EndVelocity) > Math.Abs(StartVelocity));//if we're ramping up in speed or down
                bool posDir = (EndVelocity > StartVelocity);//positive direction or negative
                double stepAccelTime = (withAccel) ? AccelTime : DecelTime;
                StepAccelTime = MaxSpeed / stepAccelTime;
                RelativeTime += (Math.Abs((EndVelocity - StartVelocity) / StepAccelTime)) + stepAccelTime * SCurve;
                velocityPoints.AddRange(FixVelExcessSCurve(GetVelSCurvePoints(0, StartVelocity, stepAccelTime, SCurve, MaxSpeed, true, posDir), GetVelSCurvePoints(RelativeTime, EndVelocity, stepAccelTime, SCurve, MaxSpeed, false, posDir)));
            }
            return velocityPoints;
        }
        /// <summary>
        /// Function that takes in two lists of points that make up the SCurve of a graph, and removes points from the P2's list that
        /// would prevent the graph from going over P1's last point.
        /// </summary>
        /// <param name="Start">The first list of points</param>
        /// <param name="End">The second list of points</param>
        /// <returns>A list of points with the proper points removed</returns>
        static private List<PointF> FixVelExcessSCurve(List<PointF> Start, List<PointF> End)
        {
            float fixhorizontal = 0;
            PointF prev;
            PointF start_a = Start[Start.Count - 1];
            PointF end_a = End[0];
            PointF start_b;
            // sign is +1 for a rising curve and -1 for a falling one, so one comparison covers
            // both directions.
            int sign = (End[End.Count - 1].Y - Start[0].Y) > 0 ? 1 : -1;
            if (sign * start_a.Y > sign * end_a.Y)
            {
                fixhorizontal = end_a.X - start_a.X;
            }
            // When a ramp is too short for both S-curve halves, the halves overlap. Points past
            // the crossing are trimmed from both lists, and the time removed is gathered into
            // fixhorizontal, with a linear blend at the crossing point.
            while ((sign * start_a.Y > sign * end_a.Y) && Start.Count > 1 && End.Count > 1)
            {
                prev = Start[Start.Count - 2];
                Start.Remove(start_a);
                if (sign * prev.Y > sign * end_a.Y)
                {
                    fixhorizontal += (start_a.X - prev.X);
                }
                else
                {
                    fixhorizontal += (start_a.X - prev.X) - ((end_a.Y - prev.Y) * (prev.X - start_a.X) / (prev.Y - start_a.Y));
                    break;
                }
                start_a = prev;

                if (sign * start_a.Y > sign * end_a.Y)
                {
                    start_b = End[1];
                    End.Remove(end_a);
                    if (sign * start_a.Y > sign * start_b.Y)
                    {
                        fixhorizontal += (start_b.X - end_a.X);
                    }
                    else
                    {
                        fixhorizontal += (start_b.X - end_a.X) + ((start_a.Y - start_b.Y) * (start_b.X - end_a.X) / (start_b.Y - end_a.Y));
                        break;
                    }
                    end_a = start_b;
                }
            }
            // The second half is shifted left by the removed time and rounded to two places.
            // Shifts of 0.006 or less are ignored.
            if (fixhorizontal > 0.006)
            {
                for (int i = 0; i < End.Count; i++)
                {
                    End[i] = new PointF((float)Math.Round(End[i].X - fixhorizontal,2), End[i].Y);
                }
            }
            Start.AddRange(End);
            return Start;
        }
        /// <summary>
        /// Function to get the list of points describing an sCurve graph
        /// </summary>
        /// <param name="RelativeToTime">The starting time</param>
        /// <param name="RelativeToVelocity">The starting velocity</param>
        /// <param name="StepAccelTime">The accel time</param>
        /// <param name="SCurve">The Smooth Time</param>
        /// <param name="MaxSpeed">the max speed</param>
        /// <param name="GetUpToSpeed">Whether they should be denoting the Ramp Up or Ramp Down Parts</param>
        /// <param name="PositiveRate">Whether the RampUp or RampDown part goes downward or upward in the beginning</param>
        /// <returns>The list of points that make up the graph in question</returns>
        static private List<PointF> GetVelSCurvePoints(double RelativeToTime, double RelativeToVelocity, double StepAccelTime, double SCurve, double MaxSpeed, bool GetUpToSpeed, bool PositiveRate)
        {
            List<PointF> velocityPoints = new List<PointF>();
            // An S-curve under 0.006 is treated as a linear ramp, so a single corner point is
            // returned.
            if (SCurve < 0.006)
            {
                velocityPoints.Add(new PointF((float)RelativeToTime, (float)RelativeToVelocity));
                return velocityPoints;
            }
            // Each half is a parabola over SCurve*StepAccelTime seconds. 26 points are drawn, i =
            // 0..25. The ramp-down half is shifted back by that duration and mirrored.
            double stepSmoothTime = StepAccelTime * SCurve;
            double derivNum = (MaxSpeed / StepAccelTime / stepSmoothTime) / 2;
            int range = 25;
            double thetaTime, timeTemp, velTemp;
            PointF tempVal;
            for (int i = 0; i <= range; i++)
            {
                timeTemp = stepSmoothTime * i / range;
                if (GetUpToSpeed)
                {
                    thetaTime = timeTemp;
                    tempVal = new PointF((float)RelativeToTime, (float)RelativeToVelocity);
                }
                else
                {
                    thetaTime = stepSmoothTime * (range - i) / range;
                    tempVal = new PointF((float)(RelativeToTime - stepSmoothTime), (float)RelativeToVelocity);
                }
                velTemp = derivNum * Math.Pow(thetaTime, 2);
                // Points rise when the direction matches the half being drawn, and fall otherwise.
                if (PositiveRate == GetUpToSpeed)
                {
                    tempVal.X += (float)timeTemp;
                    tempVal.Y += (float)velTemp;
                }
                else
                {
                    tempVal.X += (float)timeTemp;
                    tempVal.Y -= (float)velTemp;
                }
                velocityPoints.Add(tempVal);
            }
            return velocityPoints;
        }
        /// <summary>
        /// Function not used. Was planned for trying to adjust out the time difference between the write to the device and when the recalc happens in the sim
        /// Difference being the length of time it takes for the writes to happen to the device (in CP_StepValChangeEvent in profilewiz)
        /// </summary>
        /// <param name="averageTime">Seconds to shift</param>
        public void AdjustForAdverageTime(double averageTime)
        {
        }
        /// <summary>
        /// Function to return Values and not Velocity Values, so for velocity this function gets the intrastep velocity points in the vel/t graph, and plots that as pos vs time instead
        /// of vel versus time
        /// </summary>
        /// <returns>The list of points for the graph</returns>
        public ArrayList GetStepValues()
        {
            //Assemble all of the points in a list together
            ArrayList points = new ArrayList();
            float last_x_val = 0;
            // The four inner parts are laid end to end, each offset by the last X of the part
            // before it. PreviousStep and NextStep are only single markers.
            foreach (IntraStepParts part in new[] { IntraStepParts.RampUp, IntraStepParts.HoldToNext, IntraStepParts.RampDown, IntraStepParts.Dwell })
            {
                foreach (PointF point in m_IntraStepVelocity[(int)part])
                {
                    points.Add(new PointF(point.X + last_x_val, point.Y));
                }
                if(m_IntraStepVelocity[(int)part].Count>0)last_x_val += m_IntraStepVelocity[(int)part][m_IntraStepVelocity[(int)part].Count-1].X;
            }
            // An empty result still gives the graph one point at the origin.
            if (points.Count == 0)
                points.Add(new PointF(0, 0));
            return points;
        }
        /// <summary>
        /// Function to get the intrastep points of the velocity graph
        /// </summary>
        /// <returns>The six lists of points describing each of the parts</returns>
        public List<List<PointF>> GetVelocityValues()
        {
            List<List<PointF>> retList = new List<List<PointF>>();
            // These are copies, so callers cannot change the step's own lists.
            retList.Add(new List<PointF>(m_IntraStepVelocity[0]));
            retList.Add(new List<PointF>(m_IntraStepVelocity[1]));
            retList.Add(new List<PointF>(m_IntraStepVelocity[2]));
            retList.Add(new List<PointF>(m_IntraStepVelocity[3]));
            retList.Add(new List<PointF>(m_IntraStepVelocity[4]));
            retList.Add(new List<PointF>(m_IntraStepVelocity[5]));
            // The boundary markers always hold a point, because CalculateInfo_PosEnd fills them
            // and other step types may leave them empty.
            if (retList[0].Count == 0)
                retList[0].Add(new PointF(0, 0));
            if (retList[5].Count == 0)
                retList[5].Add(new PointF(0, 0));
            return retList;
        }
        /// <summary>
        /// Function to get the intrastep points of the position graph 
        /// </summary>
        /// <returns>The six lists of points describing each of the parts</returns>
        public List<List<PointF>> GetPositionValues()
        {
            List<List<PointF>> retList = new List<List<PointF>>();
            retList.Add(new List<PointF>(m_IntraStepPosition[0]));
            retList.Add(new List<PointF>(m_IntraStepPosition[1]));
            retList.Add(new List<PointF>(m_IntraStepPosition[2]));
            retList.Add(new List<PointF>(m_IntraStepPosition[3]));
            retList.Add(new List<PointF>(m_IntraStepPosition[4]));
            retList.Add(new List<PointF>(m_IntraStepPosition[5]));
            return retList;
        }
        /// <summary>
        /// Function used for dragging between steps.  When we change a velocity time from one point to new points, we use this function to find what the 
        /// accel rate should be.
        /// </summary>
        /// <param name="intraStepParts">The part of the step being dragged</param>
        /// <param name="NewTotalTime">The new time of the part</param>
        /// <param name="PrevTotalTime">The previous time of the part</param>
        public void UpdateAccelDecelRateFromNewVelTime(IntraStepParts intraStepParts, double NewTotalTime, double PrevTotalTime)
        {
            //for some reason, where we were going was in respect to our pre-drag acceleration rates...  If that is not the accel rates, we need to
            //change the accel and decel rates - this is a fix to that.
            double start = m_PreDrag_StartVel;
            double end = m_PreDrag_EndVel;
            // With no speed change there is no ramp to resize.
            if (Math.Abs(start - end) <= 0.006) return;
            double whole = 0;
            double MinAccelOverTime = 0;
            List<PointF> jog1;
            bool withAccel = (Math.Abs(end) > Math.Abs(start));//if we're ramping up in speed or down
            double stepAccelTime = (withAccel) ? AccelTime : DecelTime;
            // A ramp through zero shares the new total time between decel and accel in the same
            // ratio as the pre-drag ramp-down time. It inverts time = rate_time * (SCurve +
            // |dV|/MaxSpeed) for each side.
            if (Math.Abs(Math.Sign(start) - Math.Sign(end)) == 2)
            {
                //over zero speed
                //Ramp Down
                double StepAccelTime = m_AllSteps.MaxSpeed / m_PreDrag_Decel; //do this to make sure the speed is withing parameters
                double rampDownTime = (Math.Abs((0 - start) / StepAccelTime)) + m_PreDrag_Decel * m_AllSteps.SCurve; //the shortest this one portion of the step (up or down) can take
                whole = PrevTotalTime;
                double part = rampDownTime / whole;
                //now that we have the whole that is being modified and the part that can't be modified, we need to see what the modifiable part is
                jog1 = m_IntraStepVelocity[(int)intraStepParts];
                this.AccelTime = (1 - part) * (NewTotalTime + MinAccelOverTime) / (m_AllSteps.SCurve + Math.Abs(end - 0) / m_AllSteps.MaxSpeed);
                this.DecelTime = part * (NewTotalTime + MinAccelOverTime) / (m_AllSteps.SCurve + Math.Abs(0 - start) / m_AllSteps.MaxSpeed);
                return;//we're done here
            }
            whole = PrevTotalTime;
            jog1 = m_IntraStepVelocity[(int)intraStepParts];
            // This solves time = T * (SCurve + |end-start|/MaxSpeed) for T. For example, a new
            // time of 3 s with SCurve 0.5 and a change of 60 on a max of 60 gives T = 2.
            double newAccelDecelPart = (NewTotalTime + MinAccelOverTime) / (m_AllSteps.SCurve + Math.Abs(end - start) / m_AllSteps.MaxSpeed);
            if (withAccel)
                this.AccelTime = newAccelDecelPart;
            else
                this.DecelTime = newAccelDecelPart;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Function handling whenever a cached parameter that is used has its value changed so we know to do a re-calcs
        /// </summary>
        private void CP_StepValChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Any watched parameter change recalculates the step and raises its events.
            CalculateInfo();
        }
        #endregion
    }
}
