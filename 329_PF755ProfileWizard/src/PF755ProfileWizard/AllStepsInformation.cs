/*
 * Holds the sixteen profile steps of the wizard together with values read lazily from the drive's
 * cached parameters, such as speed limits, skip frequency bands, accel and decel limits, motor
 * control mode and encoder counts. Each cached value starts at a sentinel, is fetched from the
 * wizard's parameter cache on first read, falls back to a fixed default when parsing fails, and
 * stays cached until InvalidateValues resets it. The execution order is rebuilt by walking
 * NextStep links from StartingStep. Steps whose position changed are then recalculated and
 * StepExecutionOrder_Change is raised. Drive parameter change events, subscribed in the
 * constructor, re-run that walk and raise PositioningAllowed_Change when positioning support
 * flips.
 */
namespace PF755ProfileWizard
{
    using RADrvWizardControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
using System.Collections.ObjectModel;
using ZenmeTro;

    /// <summary>
    /// Steps call back into this object through the two handlers passed to their constructors, so
    /// changes to a step's next link or end velocity flow back here to rebuild the order and
    /// recalculate dependent steps.
    /// </summary>
    public class AllStepsInformation : IProfileSteps
    {
        #region Members
        /// <summary>
        /// Raised only when the computed PositioningAllowed value differs from the last stored
        /// value, not on every motor control or feedback parameter change.
        /// </summary>
        public event EventHandler PositioningAllowed_Change; //if PositioningAllowed has changed

        /// <summary>
        /// Raised at the end of every HandleNextStepChanged call, even when the rebuilt order is
        /// identical to the previous one.
        /// </summary>
        public event EventHandler StepExecutionOrder_Change; //if the current execution order has changed

        protected PF755_ProfileWizard m_Wizard;

        /// <summary>
        /// Fixed set of sixteen steps created in the constructor; steps are never added or removed
        /// afterwards, only their links and settings change.
        /// </summary>
        protected BindingList<StepInfo> m_StepInformation;

        /// <summary>
        /// Maps every one of the sixteen steps to its zero-based position in m_ExecutionOrder, or
        /// -1 when the walk from the starting step never reaches it.
        /// </summary>
        protected Dictionary<StepInfo, int> m_ExecutionNumbers;

        /// <summary>
        /// Steps actually executed, in order, from the starting step along NextStep links until a
        /// null link or a repeated step; m_ExecutionNumbers must be kept in step with it.
        /// </summary>
        protected List<StepInfo> m_ExecutionOrder;

        protected int m_LastParameter;

        /// <summary>
        /// Starts true so the first PositioningAvailable_ValueChanged call in the constructor
        /// records the real value without any subscriber yet attached.
        /// </summary>
        private bool m_bPrev_PositioningAllowed = true;

        #region Start Setting Members Values

        private const int m_sCurve_param = 540;

        private double m_sCurve = -1;

        private const int m_MaxSpeedParam = 520;

        private double m_dMaxSpeed = -1;

        private const int m_MinSpeedParam = 522;

        private double m_dMinSpeed = -1;

        private const int m_SkipFreq1_param = 526;

        private double m_SkipFreq1 = -1;

        private const int m_SkipFreq2_param = 527;

        private double m_SkipFreq2 = -1;

        private const int m_SkipFreq3_param = 528;

        private double m_SkipFreq3 = -1;

        /// <summary>
        /// Null means the ranges must be rebuilt; InvalidateValues sets it back to null, and an
        /// empty list is also cached.
        /// </summary>
        private List<Pair<double>> m_SkipFreqRanges = null;

        private const int m_SkipBand_param = 529;

        private double m_SkipBand = -1;

        private const int m_AccelMax_param = 1232;

        private double m_AccelMax = -1;

        private const int m_DecelMax_param = 1233;

        private double m_DecelMax = -1;

        private const int m_ValueMinMax_param = 1234;

        private double m_ValueMax = -1;

        /// <summary>
        /// Uses a positive sentinel, unlike the other limits, because the real minimum read from
        /// the drive may be negative or zero.
        /// </summary>
        private double m_ValueMin = 1;

        private double m_DwellMin = -1;

        private const int m_DwellMax_param = 1235;

        private double m_DwellMax = -1;

        private const int m_RevSpeedLim_param = 521;

        private double m_RevSpeedLim = 1; //init to positive; if calculated value is positive, mark it as so

        private const int m_BaseSpeed_param = 28;

        private double m_BaseSpeed = -1;

        private const int m_TotalInertia_param = 76;

        private double m_TotalInertia = -1;

        private const int m_SpeedUnits_param = 300;

        private SpeedUnitsTypes m_SpeedUnits = (SpeedUnitsTypes)(-1);

        private const int m_MotorCntrl_param = 35;

        private MotorControlTypes m_MotorCntrl = (MotorControlTypes)(-1);

        private int m_nEndcoderPPR = -1;

        private ParameterID m_EncoderPPR_param = new ParameterID(0, 141, ParameterType.RealParameter);

        private const int m_DirectionMode_param = 308; 

        private DirectionModeTypes m_DirectionMode = (DirectionModeTypes)(-1);

        private const int m_CountsPerUnit_param = 1215;

        private int m_nCountsPerUnit = -1;

        #endregion Start Setting Members Values

        #endregion Members

        #region Ctor
        /// <summary>
        /// The order of steps matters: the dictionary and execution list must exist before
        /// HandleNextStepChanged runs, since it clears the list and indexes the dictionary for
        /// every step.
        /// </summary>
        public AllStepsInformation(PF755_ProfileWizard wizard)
        {
            m_Wizard = wizard;

            ((RADrvAPIForm)m_Wizard).DeviceAccessObj.GetLastParameterNumber(((RADrvAPIForm)m_Wizard).PortNumber, out m_LastParameter);

            // Step numbers are 1-based (1 to 16) while list indexes are 0-based, so step n is
            // Steps[n - 1].
            List<StepInfo> theList = new List<StepInfo>(16);
            m_ExecutionNumbers = new Dictionary<StepInfo, int>();
            for (int i = 0; i < 16; i++)
            {
                theList.Add(new StepInfo(i + 1, m_Wizard, this, HandleEndVelocityChanged, HandleNextStepChanged));
                m_ExecutionNumbers.Add(theList[i], -1);
            }

            // The BindingList wraps the same sixteen StepInfo objects, so bindings and the
            // execution order share those instances.
            m_StepInformation = new BindingList<StepInfo>(theList);
            m_ExecutionOrder = new List<StepInfo>();
            // Builds the initial execution order and runs CalculateInfo on every step in it,
            // because the previous order is empty and the first difference is at index zero.
            HandleNextStepChanged(null, null);

            ((RADrvAPIForm)m_Wizard).GetCachedParameter(new ParameterID(((RADrvAPIForm)m_Wizard).PortNumber, 125, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += PositioningAvailable_ValueChanged;

            ((RADrvAPIForm)m_Wizard).GetCachedParameter(new ParameterID(((RADrvAPIForm)m_Wizard).PortNumber, m_MotorCntrl_param, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += PositioningAvailable_ValueChanged;
            // PositioningAllowed_Change has no handlers while the constructor runs, so this call
            // only stores the initial value.
            PositioningAvailable_ValueChanged(null, null);   //this initializes the default value of m_bPrev_PositioningAvaliable



            // Subscribes to sixteen parameters spaced ten apart, from 1239 to 1389; a change to
            // any of them rebuilds the execution order and recalculates the digital-input blend
            // steps. Parameter 1239 is also the one StartingStepViaDigitalIn reads.
            for ( int i = 1239; i <= 1389; i += 10)
            {
                CachedParameter cachedParam = ((RADrvAPIForm)m_Wizard).GetCachedParameter(new ParameterID(((RADrvAPIForm)m_Wizard).PortNumber, i, ParameterType.RealParameter));
                cachedParam.ParameterValue_IDChangeEvent += StartStep_ValueChanged;    //updates the starting step combo box
                cachedParam.ParameterValue_IDChangeEvent += DigIn_ValueChanged;
            }
            ((RADrvAPIForm)m_Wizard).GetCachedParameter(new ParameterID(((RADrvAPIForm)m_Wizard).PortNumber, 1213, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += StartStep_ValueChanged;       //updates the starting step combo box
        }
        #endregion Ctor

        #region Properites
        public int LastParameter
        {
            get
            {
                return m_LastParameter;
            }
        }
        #region Start Setting Members Values
        /// <summary>
        /// Returns 0 on every call and never reads the drive, so the value set in InvalidateValues
        /// has no effect here.
        /// </summary>
        public double DwellMin
        {
            get
            {
                m_DwellMin = 0;

                return m_DwellMin;
            }
        }
        /// <summary>
        /// Reads the parameter's engineering maximum, not its current value; a failed parse falls
        /// back to 9999 and is cached.
        /// </summary>
        public double DwellMax
        {
            get
            {
                if (m_DwellMax < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_DwellMax_param).piEng.strEngMaxValue, out m_DwellMax))
                    m_DwellMax = 9999;  //just use the max ulong
                return m_DwellMax;
            }
        }
        /// <summary>
        /// Reads the current engineering value; a successfully parsed negative value keeps the
        /// sentinel condition true, so it is re-read on each call.
        /// </summary>
        public double TotalInertia
        {
            get
            {
                if (m_TotalInertia < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_TotalInertia_param).piEng.strEngValue, out m_TotalInertia))
                    m_TotalInertia = .1;          //set default value to .1; from files at S55062-00-121-003-D-1
                return m_TotalInertia;
            }
        }
        /// <summary>
        /// Cached as an enum value; PositioningAvailable_ValueChanged clears this cache before
        /// reading PositioningAllowed so a changed motor control parameter is picked up.
        /// </summary>
        public MotorControlTypes MotorControl
        {
            get
            {
                if ((int)m_MotorCntrl < 0)
                {
                    int nMotorCntrl = ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_MotorCntrl_param).InternalValue;
                    // Only internal values 0 through 8 are cast to the enum; anything else,
                    // including a negative read, becomes Induction_SV.
                    if (0 <= nMotorCntrl && nMotorCntrl <= 8)
                        m_MotorCntrl = (MotorControlTypes)nMotorCntrl;
                    else
                        m_MotorCntrl = MotorControlTypes.Induction_SV;  //set default value to Induction_SV; from files at S55062-00-121-003-D-1.odt
                }
                return m_MotorCntrl;
            }
        }
        /// <summary>
        /// Only internal values 0 through 2 are accepted; anything else becomes Bipolar, which in
        /// turn makes ReverseSpeedLimit read its own parameter.
        /// </summary>
        public DirectionModeTypes DirectionMode
        {
            get
            {
                if ((int)m_DirectionMode < 0)
                {
                    int nDirectionMode = ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_DirectionMode_param).InternalValue;
                    if (0 <= nDirectionMode && nDirectionMode <= 2)
                        m_DirectionMode = (DirectionModeTypes)nDirectionMode;
                    else
                        m_DirectionMode = DirectionModeTypes.Bipolar;  //set default value to bi-polar; from S55062-00-121-003-D-2-A_AllParameters_v4.xlsx
                }
                return m_DirectionMode;
            }
        }
        public SpeedUnitsTypes SpeedUnits
        {
            get
            {
                if ((int)m_SpeedUnits < 0)
                {
                    int nSpeedUnits = ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_SpeedUnits_param).InternalValue;
                    // Only an internal value of 1 selects RPM; every other value, including 0 and
                    // negative values, selects Hz.
                    if (1 == nSpeedUnits)
                        m_SpeedUnits = SpeedUnitsTypes.RPM;
                    else
                        m_SpeedUnits = SpeedUnitsTypes.Hz;                        //set default value to Hz; from files at S55062-00-121-003-D-1
                }
                return m_SpeedUnits;
            }
        }
        /// <summary>
        /// A parse failure uses 1450, and the RPM conversion also applies to that fallback.
        /// </summary>
        public double BaseSpeed_InSpeedUnits
        {
            get
            {
                if (m_BaseSpeed < 0)
                {
                    if (!double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_BaseSpeed_param).piEng.strEngValue, out m_BaseSpeed))
                        m_BaseSpeed = 1450;                 // from files at S55062-00-121-003-D-1

                    // Converted once, when the value is loaded, because the cached field already
                    // holds the divided value on later calls. For example, 1450 RPM becomes about
                    // 24.17 per second.
                    if (SpeedUnitsTypes.RPM == SpeedUnits)  //return in rotations per sec
                        m_BaseSpeed = m_BaseSpeed / 60;
                }
                return m_BaseSpeed;
            }
        }
        public double ValueMin
        {
            get
            {
                // The positive sentinel means "not loaded". A failed parse yields Int32.MinValue,
                // and a successfully parsed positive minimum leaves the condition true, so the
                // parameter is re-read on each call.
                if (m_ValueMin > 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_ValueMinMax_param).piEng.strEngMinValue, out m_ValueMin))
                    m_ValueMin = Int32.MinValue;               //just use the min int
                return m_ValueMin;
            }
        }
        /// <summary>
        /// Uses the engineering maximum of the same parameter that ValueMin reads the minimum from.
        /// </summary>
        public double ValueMax
        {
            get
            {
                if (m_ValueMax < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_ValueMinMax_param).piEng.strEngMaxValue, out m_ValueMax))
                    m_ValueMax = Int32.MaxValue;               //just use the max int
                return m_ValueMax;
            }
        }
        /// <summary>
        /// Both DecelMax and AccelMax read the engineering maximum of their parameter and fall back
        /// to 3600 when it cannot be parsed.
        /// </summary>
        public double DecelMax
        {
            get
            {
                if (m_DecelMax < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_DecelMax_param).piEng.strEngMaxValue, out m_DecelMax))
                    m_DecelMax = 3600;                       //from files at S55062-00-121-003-D-1, default value
                return m_DecelMax;
            }
        }
        public double AccelMax
        {
            get
            {
                if (m_AccelMax < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_AccelMax_param).piEng.strEngMaxValue, out m_AccelMax))
                    m_AccelMax = 3600;                       //from files at S55062-00-121-003-D-1, default value
                return m_AccelMax;
            }
        }
        /// <summary>
        /// Builds a list of [First, Second] speed intervals, each centred on a skip frequency and
        /// SkipBand wide, clipped to MinSpeed..MaxSpeed, with overlapping intervals merged.
        /// Example: band 2 and frequencies 10 and 11 give [9,11] and [10,12], which merge into
        /// [9,12].
        /// </summary>
        public List<Pair<double>> SkipFreqRanges 
        {
            get
            {
                if (m_SkipFreqRanges == null)
                {
                    m_SkipFreqRanges = new List<Pair<double>>();
                    // A band below 0.006 yields an empty list, which is cached in the field, so it
                    // is not rebuilt until InvalidateValues.
                    if (SkipBand < .006)
                        return m_SkipFreqRanges;    //zero where speed can't be zero; hopefully this won't break anything
                    // Frequencies at or below 0.006 add no interval; a frequency that failed to
                    // parse holds 50000 and still adds one, which the range filter below keeps
                    // only if it overlaps MinSpeed..MaxSpeed.
                    if (SkipFreq1 > .006)
                        m_SkipFreqRanges.Add(new Pair<double>(SkipFreq1 - SkipBand / 2, SkipFreq1 + SkipBand / 2));
                    if (SkipFreq2 > .006)
                        m_SkipFreqRanges.Add(new Pair<double>(SkipFreq2 - SkipBand / 2, SkipFreq2 + SkipBand / 2));
                    if (SkipFreq3 > .006)
                        m_SkipFreqRanges.Add(new Pair<double>(SkipFreq3 - SkipBand / 2, SkipFreq3 + SkipBand / 2));

                    //remove steps that are outside of the speed range & clean up steps that are partially outside of speed range
                    for(int i = 0; i < m_SkipFreqRanges.Count; i++)
                        if (m_SkipFreqRanges[i].Second < MinSpeed || m_SkipFreqRanges[i].First > MaxSpeed)
                        {
                            // Intervals wholly below MinSpeed or wholly above MaxSpeed are
                            // removed; the post-decrement keeps i on the element that slid into
                            // this slot.
                            m_SkipFreqRanges.RemoveAt(i--);
                        }
                        else
                        {
                            // Intervals that are only partly outside are clipped to the speed
                            // limits before they are compared with earlier intervals.
                            if (m_SkipFreqRanges[i].First < MinSpeed)
                                m_SkipFreqRanges[i].First = MinSpeed;
                            if (m_SkipFreqRanges[i].Second > MaxSpeed)
                                m_SkipFreqRanges[i].Second = MaxSpeed;

                            // Compares the current interval with each earlier one. When an earlier
                            // interval's start or end falls inside the current one, it is folded
                            // into the current interval and removed. Decrementing both j and i
                            // keeps both indexes pointing at the same elements after the removal
                            // shifts the list down.
                            for (int j = 0; j < i; j++)
                                if (m_SkipFreqRanges[j].First <= m_SkipFreqRanges[i].Second && m_SkipFreqRanges[j].First >= m_SkipFreqRanges[i].First)
                                {
                                    // Here the earlier interval starts inside the current one, so
                                    // the current interval takes the earlier interval's end.
                                    m_SkipFreqRanges[i].Second = m_SkipFreqRanges[j].Second;  //keep the higher one
                                    m_SkipFreqRanges.RemoveAt(j--);
                                    i--;
                                }
                                else if (m_SkipFreqRanges[j].Second >= m_SkipFreqRanges[i].First && m_SkipFreqRanges[j].Second <= m_SkipFreqRanges[i].Second)
                                {
                                    // Here the earlier interval ends inside the current one, so
                                    // the current interval takes the earlier interval's start; in
                                    // the example above [10,12] becomes [9,12] and [9,11] is
                                    // removed.
                                    m_SkipFreqRanges[i].First = m_SkipFreqRanges[j].First;    //keep the lower one
                                    m_SkipFreqRanges.RemoveAt(j--);
                                    i--;
                                }
                        }
                }
                return m_SkipFreqRanges;
            }
        }
        public double SkipFreq1
        {
            get
            {
                // SkipFreq1, SkipFreq2 and SkipFreq3 read the parameter's current value and fall
                // back to 50000 on a parse failure.
                if (m_SkipFreq1 < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_SkipFreq1_param).Value, out m_SkipFreq1))
                    m_SkipFreq1 = 50000;                      //set to zero internally
                return m_SkipFreq1;
            }
        }
        public double SkipFreq2
        {
            get
            {
                if (m_SkipFreq2 < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_SkipFreq2_param).Value, out m_SkipFreq2))
                    m_SkipFreq2 = 50000;                      //set to zero internally
                return m_SkipFreq2;
            }
        }
        public double SkipFreq3
        {
            get
            {
                if (m_SkipFreq3 < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_SkipFreq3_param).Value, out m_SkipFreq3))
                    m_SkipFreq3 = 50000;                      //set to zero internally
                return m_SkipFreq3;
            }
        }
        /// <summary>
        /// A parse failure gives 0, which makes SkipFreqRanges return an empty list.
        /// </summary>
        public double SkipBand
        {
            get
            {
                if (m_SkipBand < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_SkipBand_param).Value, out m_SkipBand))
                    m_SkipBand = 0;                           //skip band isn't used
                return m_SkipBand;
            }
        }
        /// <summary>
        /// Never reads the drive; the first call turns the -1 sentinel into 0 and later calls
        /// return 0.
        /// </summary>
        public double SCurve
        {
            get
            {
                if (m_sCurve < 0)  // in docs, this it set to get defaultvalues, but we could not get the defaults to work; wayy too time consumming
                    return m_sCurve = 0;
                return m_sCurve;
            }
        }
        /// <summary>
        /// A parse failure falls back to 39000, which also bounds ReverseSpeedLimit and clips
        /// SkipFreqRanges.
        /// </summary>
        public double MaxSpeed
        {
            get
            {
                if (m_dMaxSpeed < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_MaxSpeedParam).Value, out m_dMaxSpeed))
                    m_dMaxSpeed = 39000;                      //set to zero internally
                return m_dMaxSpeed;
            }
        }
        /// <summary>
        /// The limit is stored as a non-positive speed, clamped to no lower than -MaxSpeed.
        /// Example: with MaxSpeed 60, a parsed -80 becomes -60, and a parsed 0 also becomes -60.
        /// </summary>
        public double ReverseSpeedLimit
        {
            get
            {
                if(m_RevSpeedLim > 0)   //set the default; We don't need to continously check this; since the direction mode/motor control can't be changed while data is after data
                {
                    // Non-bipolar direction modes skip the parameter and use the full reverse
                    // range, -MaxSpeed.
                    if (DirectionMode != DirectionModeTypes.Bipolar)        //not used for unipolar
                        m_RevSpeedLim = -MaxSpeed;
                    else if (!double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_RevSpeedLim_param).Value, out m_RevSpeedLim))
                        m_RevSpeedLim = -39000;                           //set to zero internally
                    // Values within 0.001 of zero count as zero and are replaced by -MaxSpeed.
                    if (Math.Abs(m_RevSpeedLim) <= .001)
                        m_RevSpeedLim = -MaxSpeed;                        //if it is machine's zero, use max speed instead
                    // A parsed positive value survives this clamp and keeps the sentinel condition
                    // true, so it is recomputed on each call.
                    m_RevSpeedLim = Math.Max(m_RevSpeedLim, -MaxSpeed);   //higher than the max is just.... I don't want to think about what it does
                }
                return m_RevSpeedLim;
            }
        }
        /// <summary>
        /// A parse failure gives 0; a parsed value of 0 or more is cached until InvalidateValues.
        /// </summary>
        public double MinSpeed
        {
            get
            {
                if (m_dMinSpeed < 0 && !double.TryParse(((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_MinSpeedParam).Value, out m_dMinSpeed))
                    m_dMinSpeed = 0;                          //set to zero internally
                return m_dMinSpeed;
            }
        }
        /// <summary>
        /// True only for the two FV motor control modes, and then only when the feedback select
        /// parameter's internal value is neither 137 nor 138.
        /// </summary>
        public bool PositioningAllowed
        {
            get
            {
                if (MotorControl == MotorControlTypes.Induction_FV || MotorControl == MotorControlTypes.PM_FV)
                {
                    CachedParameter feedbackSelect = ((RADrvAPIForm)m_Wizard).GetCachedParameter(FeedbackSelect_Used);
                    if (feedbackSelect.InternalValue != 137 && feedbackSelect.InternalValue != 138)
                        return true;
                }
                return false;
            }
        }
        #endregion Start Setting Members Values
        /// <summary>
        /// Always builds a new ParameterID on port 0; the constructor subscribes to the same
        /// parameter number on the wizard's port.
        /// </summary>
        public ParameterID FeedbackSelect_Used
        {
            get
            {
                return new ParameterID(0, 125, ParameterType.RealParameter);
            }
        }

        /// <summary>
        /// The getter asks wizard page 1, cast to PF755_HomeCommon_Page, for the parameter to use.
        /// </summary>
        public ParameterID EncoderPPR_Used
        {
            get
            {
                return (m_Wizard.GetPage(1) as PF755_HomeCommon_Page).EncoderPPR;
            }
            set
            {
                m_EncoderPPR_param = value;
            }
        }
        /// <summary>
        /// Re-read from the cache on every call with no sentinel check; a negative internal value
        /// becomes 4096.
        /// </summary>
        public int EncoderPPR
        {
            get
            {
                m_nEndcoderPPR = ((RADrvAPIForm)m_Wizard).GetCachedParameter(EncoderPPR_Used).InternalValue;
                if (m_nEndcoderPPR < 0)
                    m_nEndcoderPPR = 4096;      //I'm seeing something use this value (don't remember which)
                return m_nEndcoderPPR;
            }
        }
        /// <summary>
        /// Re-read on every call; zero and negative internal values both become 1, so callers can
        /// divide by it.
        /// </summary>
        public int CountsPerUnit
        {
            get
            {
                m_nCountsPerUnit = ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, m_CountsPerUnit_param).InternalValue;
                if (m_nCountsPerUnit < 0)
                    m_nCountsPerUnit = 1;       //prevent divide by zero
                else if (m_nCountsPerUnit == 0)
                    m_nCountsPerUnit = 1;       //have to limit this value in the parameter document
                return m_nCountsPerUnit;
            }
        }

        public BindingList<StepInfo> Steps
        {
            get
            {
                return m_StepInformation;
            }
        }

        /// <summary>
        /// Returns a read-only view over the live list, so it reflects later rebuilds of the
        /// execution order.
        /// </summary>
        public ReadOnlyCollection<StepInfo> ExecutionOrder
        {
            get
            {
                return m_ExecutionOrder.AsReadOnly();
            }
        }

        public int NumberOfExecutedSteps
        {
            get
            {
                return m_ExecutionOrder.Count;
            }
        }

        /// <summary>
        /// Falls back to step 1 when the digital-input start is enabled or when the stored step
        /// number is out of range.
        /// </summary>
        public StepInfo StartingStep
        {
            get 
            {
                if (StartingStepViaDigitalIn)
                    return Steps[0];

                // Only the low five bits hold the step number. Example: internal value 37 gives 37
                // & 31 = 5, which is Steps[4]; a result of 0 or 17 to 31 falls back to Steps[0].
                int nStartStep = ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, 1213).InternalValue & 31;
                if (nStartStep <= 0 || 16 < nStartStep)  //check bounds
                    return Steps[0];
                return Steps[nStartStep - 1];
            }
            // Keeps the upper bits of the parameter and replaces the low five with the step
            // number. Since & binds tighter than |, this is (old & ~31) | (step & 31); for old 96
            // and step 3 the result is 99.
            set
            {
                ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, 1213).SetInternalValue( 
                    ((RADrvAPIForm)m_Wizard).GetCachedParameter(0, 1213).InternalValue & ~31 | value.Step & 31);
            }
        }

        /// <summary>
        /// Any nonzero internal value of parameter 1239 counts as enabled.
        /// </summary>
        public bool StartingStepViaDigitalIn
        {
            get
            {
                int nStartViaDigIn = 1239;
                if (((RADrvAPIForm)m_Wizard).GetCachedParameter(0, nStartViaDigIn).InternalValue == 0)
                    return false;
                return true;
            }
        }
        #endregion Properties

        #region Handlers
        /// <summary>
        /// called whenever digital inputs of the profiles change
        /// </summary>
        private void DigIn_ValueChanged(Object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Only steps whose action is DigIn_Blend depend on the digital-input parameters, so
            // only they are recalculated.
            foreach (StepInfo step in m_StepInformation)
                if (step.StepAction == StepActionEnums.DigIn_Blend)
                    step.CalculateInfo();
        }
        private void StartStep_ValueChanged(Object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Both the starting-step parameter and the digital-input parameters route here, and
            // each of them can change which step starts the walk.
            HandleNextStepChanged(null, null);  //since we can get msgs from multiple sources, just recall it
        }
        private void PositioningAvailable_ValueChanged(Object sender, ParameterValue_IDChangeEventArgs e)
        {
            // The motor control cache is cleared first; otherwise PositioningAllowed would keep
            // using the cached mode after a motor control change.
            m_MotorCntrl = (MotorControlTypes)(-1);
            bool bCurrVal = PositioningAllowed;
            if (m_bPrev_PositioningAllowed != bCurrVal)
            {
                m_bPrev_PositioningAllowed = bCurrVal;
                if (null != PositioningAllowed_Change)
                    PositioningAllowed_Change(this, new EventArgs());
            }
        }

        private void HandleEndVelocityChanged(Object sender, StepInfoEventArgs e)
        {
            //if anything that is after it is using it's end velocity, recalc that one as well
            StepInfo next = e.StepInfo.NextStep;
            // The next step is recalculated only when it actually runs right after the changed
            // step in the current execution order. A step that merely links to it while off the
            // executed path does not trigger it.
            if (null != next && GetPrevStepInExecuteOrder(next) == e.StepInfo)
                next.CalculateInfo();
        }

        /// <summary>
        /// changes the order in which things get executed based on the current default setup and step changes
        /// </summary>
        private void HandleNextStepChanged(Object sender, StepInfoEventArgs e)
        {
            // A copy of the previous order is kept so that only steps from the first changed
            // position onward need recalculating.
            List<StepInfo> oldOrdering = new List<StepInfo>(m_ExecutionOrder);
            m_ExecutionOrder.Clear();

            // Every step is reset to -1 so that steps dropped from the path report as unused.
            for (int i = 0; i < Steps.Count; i++)
                m_ExecutionNumbers[Steps[i]] = -1;

            int currStepNumber = 0;
            // The walk stops at a null NextStep or at a step already in the list; a loop of links
            // therefore includes each step once and ends before the repeat.
            StepInfo step = StartingStep;
            while (null != step)
            {
                m_ExecutionOrder.Add(step);
                m_ExecutionNumbers[step] = currStepNumber;
                step = step.NextStep;
                currStepNumber++;
                if (null == step || m_ExecutionOrder.Contains(step))        //if used already, there's a loop, so break out
                    break;
            }

            int firstDifference = 0;
            // Finds the length of the common prefix of the old and new orders. Example: old
            // [1,2,3] and new [1,2,5,6] give 2, so steps 5 and 6 are recalculated.
            while (firstDifference < oldOrdering.Count && firstDifference < m_ExecutionOrder.Count && oldOrdering[firstDifference] == m_ExecutionOrder[firstDifference])
                firstDifference++;

            // Steps are recalculated in execution order, so each one sees its predecessor's
            // updated results; if the new order is a prefix of the old one, none are recalculated.
            for(int i = firstDifference; i < m_ExecutionOrder.Count; i++)       //recalculate the changed steps (and after)
                m_ExecutionOrder[i].CalculateInfo();

            if (null != StepExecutionOrder_Change)
                StepExecutionOrder_Change(this, new EventArgs());
        }
        #endregion Handlers

        #region Functions
        /// <summary>
        /// tells the class to recache the changed values again
        /// </summary>
        public void InvalidateValues()
        {
            #region start setting member values
            //just recalc it the next time it is called
            m_sCurve = -1;
            // Fields return to the sentinels their getters test for: -1 for values that are
            // normally non-negative, and 1 for ValueMin and the reverse limit, which are normally
            // negative. The method then refreshes a set of speed, skip, base speed, inertia, units
            // and motor control parameters from the drive on the wizard's port.
            m_dMaxSpeed = -1;

            m_dMinSpeed = -1;

            m_SkipFreq1 = -1;
            m_SkipFreq2 = -1;
            m_SkipFreq3 = -1;
            m_SkipBand = -1;
            // Dropping the cached ranges forces SkipFreqRanges to rebuild from the refreshed skip,
            // band and speed values.
            m_SkipFreqRanges = null;

            m_AccelMax = -1;
            m_DecelMax = -1;
            m_ValueMax = -1;
            m_ValueMin = 1;
            m_DwellMin = 1;
            m_DwellMax = -1;

            m_RevSpeedLim = 1;
            m_BaseSpeed = -1;
            m_TotalInertia = -1;
            m_SpeedUnits = (SpeedUnitsTypes)(-1);
            m_MotorCntrl = (MotorControlTypes)(-1);
            m_nEndcoderPPR = -1;
            m_nCountsPerUnit = -1;
            m_DirectionMode = (DirectionModeTypes)(-1);

            //make sure param values are up to date
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_sCurve_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_MaxSpeedParam);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_MinSpeedParam);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_SkipFreq1_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_SkipFreq2_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_SkipFreq3_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_SkipBand_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_RevSpeedLim_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_BaseSpeed_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_TotalInertia_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_SpeedUnits_param);
            ((RADrvAPIForm)m_Wizard).RefreshAndGetCachedParameter(((RADrvAPIForm)m_Wizard).PortNumber, m_MotorCntrl_param);
            #endregion start setting member values
        }
        /// <summary>
        /// Looks up a 7 by 10 table chosen by step type, with rows indexed by step action and
        /// columns by step parameter. Any type other than Speed or Position_Abs uses the
        /// incremental table, and enum values outside the table bounds throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static bool IsParameterUsed(StepTypeEnums StepType, StepActionEnums StepAction, StepParamEnums Parameter)
        {
            if (StepType == StepTypeEnums.Speed)
                return StepParamUsedWithTypeSpeed[(int)StepAction, (int)Parameter];
            if (StepType == StepTypeEnums.Position_Abs)
                return StepParamUsedWithTypePositionAbs[(int)StepAction, (int)Parameter];
            return StepParamUsedWithTypePositionIncr[(int)StepAction, (int)Parameter];
        }
        /// <summary>
        /// Returns the zero-based position in the current execution order, or -1 for a step that is
        /// not on the path or is not one of the sixteen.
        /// </summary>
        public int GetExecutionIndex(StepInfo stepInfo)
        {
            if (!m_ExecutionNumbers.ContainsKey(stepInfo))  //probably not on the execution list; get the prev step
                return -1;
            return m_ExecutionNumbers[stepInfo];
        }
        /// <summary>
        /// Returns the steps executed before the given one, in order: an empty list for the first
        /// step, and null for a step that is not executed.
        /// </summary>
        private List<StepInfo> GetPriorStepExecution(StepInfo step)
        {
            if (!m_ExecutionNumbers.ContainsKey(step))  //probably not on the execution list; get the prev step
                return null;
            int nIndex = m_ExecutionNumbers[step];
            if (nIndex == -1)
                return null;

            List<StepInfo> retSteps = new List<StepInfo>();
            for (int i = 0; i < nIndex; i++)
                retSteps.Add(m_ExecutionOrder[i]);

            return retSteps;
        }
        /// <summary>
        /// A step counts as used only while the last rebuild placed it on the execution path.
        /// </summary>
        public bool GetIsStepUsed(StepInfo step)
        {
            if (!m_ExecutionNumbers.ContainsKey(step))  //probably not on the execution list; get the prev step
                return false;
            return !(m_ExecutionNumbers[step] == -1);
        }
        public StepInfo GetPrevStepInExecuteOrder(StepInfo step)
        {
            if (!m_ExecutionNumbers.ContainsKey(step))  //probably not on the execution list; get the prev step
                return null;
            int nIndex = m_ExecutionNumbers[step];
            // The first step has no predecessor even when the links form a loop back to it, so
            // both index 0 and -1 return null.
            if (nIndex == 0 || nIndex == -1)            //see if this is the first step; if it is, we must go back one way to the wrong target step if we just use the algorithim described above
                return null;

            return m_ExecutionOrder[nIndex - 1];
        }
        public StepInfo GetStepInExecutionOrder(int orderIndex)
        {
            // Indexes at or past the end return null; a negative index is not checked and makes
            // the List indexer throw.
            if (m_ExecutionOrder.Count <= orderIndex)
                return null;
            return m_ExecutionOrder[orderIndex];
        }

        #endregion Functions

        #region Data Members
        /// <summary>
        /// Rows follow the order of the step action enum, as labelled at the end of each row, and
        /// the ten columns follow the step parameter enum; the first column is true in every row of
        /// all three tables.
        /// </summary>
        private static readonly bool[,] StepParamUsedWithTypeSpeed =
            new bool[,]{   {true, false, false, false, false, true, false, false, true, false},    //Accel
                           {true, true, true, true, true, true, true, true, true, false},    //Decel
                           {true, true, true, true, true, false, false, true, true, false},  //ConstVelo
                           {true, true, true, true, true, false, false, true, true, false},  //Dwell
                           {true, true, true, true, true, true, false, true, true, false},   //DigIn_BlendExpress
                           {true, true, true, true, false, true, true, true, true, true},    //DigIn_Blend
                           {true, true, true, true, true, true, true, true, true, true},    //MiscProfileAction
                        };

        /// <summary>
        /// For absolute position steps, the Dwell and both digital-input rows enable only the first
        /// parameter.
        /// </summary>
        private static readonly bool[,] StepParamUsedWithTypePositionAbs=
            new bool[,]{   {true, false, false, false, false, true, false, false, true, false},    //Accel
                           {true, true, true, true, true, true, false, true, true, false},  //Decel
                           {true, true, true, true, true, false, false, true, true, false}, //ConstVelo
                           {true, false, false, false, false, false, false, false, false, false},  //Dwell
                           {true, false, false, false, false, false, false, false, false, false},   //DigIn_BlendExpress
                           {true, false,false, false, false,false, false, false, false, false},    //DigIn_Blend
                           {true, true, true, true, true, true, false, true, true, true},    //MiscProfileAction
                        };
       
        /// <summary>
        /// Matches the speed table for the Accel, Decel, ConstVelo and MiscProfileAction rows, and
        /// matches the absolute table's single-parameter rows for Dwell and the digital-input
        /// actions.
        /// </summary>
        private static readonly bool[,] StepParamUsedWithTypePositionIncr =
            new bool[,]{   {true, false, false, false, false, true, false, false, true, false},    //Accel
                           {true, true, true, true, true, true, true, true, true, false},    //Decel
                           {true, true, true, true, true, false, false, true, true, false},  //ConstVelo
                           {true, false, false, false, false, false, false, false, false, false},  //Dwell
                           {true, false, false, false, false, false, false, false, false, false},   //DigIn_BlendExpress
                           {true, false, false, false, false, false, false, false, false, false},    //DigIn_Blend
                           {true, true, true, true, true, true, true, true, true, true},    //MiscProfileAction
                        };
        #endregion Data Members



    }
}
