using System;
using System.Collections.Generic;
using System.Text;
using RADrvWizardControls;
using ZenmeTro;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PF700VCProfileWizard
{
  /// <summary>
  /// Contains information about all steps
  /// </summary>
  public partial class AllStepsInformation
  {

    /// <summary>
    /// Event that is called when the positioning allowed state changes.
    /// </summary>
    public event System.EventHandler PositioningAllowed_Change;

    /// <summary>
    /// Event that is called when the execution order of the steps changes.
    /// </summary>
    public event System.EventHandler StepExecutionOrder_Change;

    /// <summary>
    /// A pointer to the wizard
    /// </summary>
    protected PF700VC_ProfileWizard m_Wizard;

    /// <summary>
    /// The step information
    /// </summary>
    protected BindingList<StepInfo> m_StepInformation;

    /// <summary>
    /// Dictionary of dynamically calculated information.
    /// </summary>
    protected Dictionary<StepInfo, int> m_ExecutionNumbers;

    /// <summary>
    /// List of steps in the order in which they are executed.
    /// </summary>
    protected List<StepInfo> m_ExecutionOrder;

    /// <summary>
    /// The last parameter in the group
    /// </summary>
    protected int m_LastParameter;

    //S-Curve Variables
    private const int m_sCurve_param = 146; 
    private const int m_jerk_param = 56;
    private double m_sCurve = -1;

    //Frequency range variables.
    private const int m_MaxSpeedParam = 82;
    private const int m_MinSpeedParam = 81;
    private const int m_SkipFreq1_param = 84;
    private const int m_SkipFreq2_param = 85;
    private const int m_SkipFreq3_param = 86;
    private const int m_SkipBand_param = 87;
    private double m_dMaxSpeed = -1;
    private double m_dMinSpeed = -1;
    private double m_SkipFreq1 = -1;
    private double m_SkipFreq2 = -1;
    private double m_SkipFreq3 = -1;
    private double m_SkipBand = -1;
    List<Pair<double>> m_SkipFreqRanges;

    //Acceleration
    private const int m_AccelMax_param = 722;//Acceleration Time 1
    private const int m_DecelMax_param = 723;//Deceleration Time 1
    private double m_AccelMax = -1;
    private double m_DecelMax = -1;

    //Limits
    private const int m_ValueMinMax_param = 724;//Preset Speed 1
    private const int m_DwellMax_param = 725;//Dwell 1
    private double m_ValueMax = -1;
    private double m_ValueMin = 1;
    private double m_DwellMax = -1;
    private const int m_RevSpeedLim_param = 454;//Reverse Sp Limit
    private double m_RevSpeedLim = 1;

    //Speed info
    private const int m_BaseSpeed_param = 44;
    private const int m_TotalInertia_param = 450;
    private const int m_SpeedUnits_param = 79;
    private const int m_MotorCntrl_param = 53;
    private const int m_EncoderPPR_param = 413;//PPR
    private const int m_CountsPerUnit_param = 708;//Scaling Factor for Posit. Commands
    private const int m_DirectionMode_param = 190;
    private double m_BaseSpeed = -1;
    private double m_TotalInertia = -1;
    private SpeedUnitsTypes m_SpeedUnits = (SpeedUnitsTypes)(-1);
    private MotorControlTypes m_MotorCntrl = (MotorControlTypes)(-1);
    private int m_nEndcoderPPR = -1;
    private int m_nCountsPerUnit = -1;
    private DirectionModeTypes m_DirectionMode = (DirectionModeTypes)(-1);


    private bool m_bPrev_PositioningAllowed = true;


    /// <summary>
    /// Constructor for all step information
    /// </summary>
    /// <param name="Wizard">Wizard parameter.</param>
    public AllStepsInformation(PF700VC_ProfileWizard Wizard)
    {
      m_Wizard = Wizard;

      //Put last parameter ID into any step info, since it will be the same
      m_Wizard.DeviceAccessObj.GetLastParameterNumber(m_Wizard.PortNumber, out m_LastParameter);

      //Initialize step info list
      List<StepInfo> allSteps = new List<StepInfo>(16);
      // Every step is registered with -1, which means unused, until the order is walked.
      m_ExecutionNumbers = new Dictionary<StepInfo, int>();
      for (int i = 0; i < 16; i++)
      {
        // Step numbers are 1 to 16, while list indices are 0 to 15. StartingStep relies on this
        // offset when it uses nStartStep - 1.
        allSteps.Add(new StepInfo(i + 1, m_Wizard, this, HandleEndVelocityChanged, HandleNextStepChanged));
        m_ExecutionNumbers.Add(allSteps[i],-1);
      }

      m_StepInformation = new BindingList<StepInfo>(allSteps);
      m_ExecutionOrder = new List<StepInfo>();
      //Do the calculations the first time.
      HandleNextStepChanged(null, null);

      //Hook into the value changed event for the "Stop Control" parameter to check if positioning is allowed.
      //Hook into value changed event for digital inputs that select 
      m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, 80, ParameterType.RealParameter)).ParameterValue_IDChangeEvent +=PositioningAvailable_ValueChanged;
      m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, m_MotorCntrl_param, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += PositioningAvailable_ValueChanged;
      // This is called once with null arguments to set the initial allowed state. The handler does
      // not use its arguments.
      PositioningAvailable_ValueChanged(null, null);

      //Hook valuechange event when start step is changed via digital inputs. 
      int[] digInHookups = new int[] { 361, 362, 363, 364, 365, 366 };//Digital Input Hookup parameters, 20-25
      // Each hookup parameter needs two handlers: one re-walks the execution order, because a
      // start-step function may have been assigned, and the other recalculates digital-input
      // velocity steps.
      foreach (int dih in digInHookups)
      {
        CachedParameter cpDigIn = 
        m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, dih, ParameterType.RealParameter));
        cpDigIn.ParameterValue_IDChangeEvent += StartStep_ValueChanged;
        cpDigIn.ParameterValue_IDChangeEvent += DigIn_ValueChanged;
      }

      //Hook valuechange of starting step via control word parameter
      int parameterInteralNumber = 705;
      // A change to the start-step bits of this parameter changes the chain head, so the order is
      // rebuilt.
      m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, parameterInteralNumber, ParameterType.RealParameter)).ParameterValue_IDChangeEvent += StartStep_ValueChanged;
    }

    /// <summary>
    /// This is called when one of the digital in signals change.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DigIn_ValueChanged(object sender, ParameterValue_IDChangeEventArgs e)
    {
      foreach (StepInfo step in this.Steps)
      {
        if (step.StepType == StepTypeEnums.Vel_DigInput)
        {
          step.CalculateInfo();
        }
      }
    }

    /// <summary>
    /// This is called when a digital in is hooked up to the start step.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void StartStep_ValueChanged(object sender, ParameterValue_IDChangeEventArgs e)
    {
      this.HandleNextStepChanged(null, null);
    }

    /// <summary>
    /// This method is called when the positioning allowbility of this device has changed.
    /// </summary>
    /// <param name="sender">Who is calling this method.</param>
    /// <param name="e">Arguments for the event method</param>
    private void PositioningAvailable_ValueChanged(object sender, ParameterValue_IDChangeEventArgs e)
    {
      m_MotorCntrl = (MotorControlTypes)(-1);
      bool bNewPosAllowed = this.PositioningAllowed;
      // The event fires only on a real change of state. The previous value starts at true, so the
      // first call from the constructor fires only when positioning is not allowed.
      if (m_bPrev_PositioningAllowed != bNewPosAllowed)
      {
        m_bPrev_PositioningAllowed = bNewPosAllowed;
        if (this.PositioningAllowed_Change != null)
        {
          this.PositioningAllowed_Change(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// This method is called when one of the steps changes its end velocity.
    /// If the step that changed it's end velocity also directly precedenes another step, the pair info must be recalculated 
    /// since the initial velocity of the following step is likely going to be different.
    /// </summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">EventArgs with extra information about the event, most notably what step it is.</param>
    private void HandleEndVelocityChanged(object sender, StepInfoEventArgs e)
    {
      // Only the step that directly follows the changed step in the current execution order is
      // recalculated. A NextStep link that the chain never reaches because of an earlier loop is
      // ignored.
      StepInfo nextStep = e.StepInfo.NextStep;
      if ((nextStep != null) &&
        (GetPrevStepInExecuteOrder(nextStep) == e.StepInfo))
      {
        nextStep.CalculateInfo();
      }
    }

    /// <summary>
    /// This method is called when one of the steps end velocity changes or when the step is changed (as with next step).
    /// This method then recalculates the order of steps if the custom order is used, and recalculates pair info for
    /// all affected steps.
    /// </summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">EventArgs with extra information about the event, most notably what step it is.</param>
    private void HandleNextStepChanged(object sender, StepInfoEventArgs e)
    {
      // The prior order is copied before clearing so that only steps from the first position where
      // the chain differs get CalculateInfo. For example, with a prior order 1,2,3 and a new order
      // 1,2,5,6, only steps 5 and 6 are recalculated.
      List<StepInfo> priorExecutionOrder = new List<StepInfo>(m_ExecutionOrder);
      m_ExecutionOrder.Clear();

      //Clear old execution number and put new one in the list.
      for (int i = 0; i < this.Steps.Count; i++)
      {
        // Every step is reset to -1 first, so a step that drops out of the chain reads as unused
        // in GetExecutionIndex and GetIsStepUsed.
        m_ExecutionNumbers[this.Steps[i]] = -1;
      }

      int nExecutionOrder = 0;
      StepInfo currentStep = this.StartingStep;
      while (currentStep != null)
      {
        m_ExecutionOrder.Add(currentStep);
        m_ExecutionNumbers[currentStep] = nExecutionOrder;
        currentStep = currentStep.NextStep;
        nExecutionOrder++;
        // The walk stops at the first repeated step, so a loop such as 1->2->3->1 gives the order
        // 1,2,3 and the loop never hangs. Each step appears at most once, so the order holds at
        // most 16 entries.
        if ((currentStep == null) ||
              (m_ExecutionOrder.Contains(currentStep)))//Stop if we start to repeat steps
        {
          break;
        }
      }

      int i1 = 0;
      // This skips the common prefix where the old and new orders agree position by position.
      while ((i1 < priorExecutionOrder.Count) &&
        (i1 < m_ExecutionOrder.Count) &&
        (priorExecutionOrder[i1] == m_ExecutionOrder[i1]))//Keep order
      {
        i1++;
      }
      // Steps from the first difference onward are recalculated, because their preceding step, and
      // so their initial velocity, may have changed.
      while (i1 < m_ExecutionOrder.Count)
      {
        m_ExecutionOrder[i1].CalculateInfo();
        i1++;
      }

      // The event is raised on every call, even when the order did not change.
      if (this.StepExecutionOrder_Change != null)
      {
        this.StepExecutionOrder_Change(this, new EventArgs());
      }
    }

    /// <summary>
    /// This method calls RefreshAndGetCachedParameter for all parameters so they are invalidated.
    /// </summary>
    public void InvalidateValues()
    {
      // Reset cached/dynamically calculated info
      m_sCurve = -1;
      m_dMaxSpeed = -1;
      m_dMinSpeed = -1;
      m_SkipFreq1 = -1;
      m_SkipFreq2 = -1;
      m_SkipFreq3 = -1;
      m_SkipBand = -1;
      m_SkipFreqRanges = null;
      m_AccelMax = -1;
      m_DecelMax = -1;
      m_ValueMax = -1;
      m_ValueMin = 1;
      m_DwellMax = -1;
      m_RevSpeedLim = 1;
      m_BaseSpeed = -1;
      m_TotalInertia = -1;
      m_SpeedUnits = (SpeedUnitsTypes)(-1);
      m_MotorCntrl = (MotorControlTypes)(-1);
      m_nEndcoderPPR = -1;
      m_nCountsPerUnit = -1;
      m_DirectionMode = (DirectionModeTypes)(-1);

      //S-Curve Variables
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_sCurve_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_jerk_param);

      //Frequency range variables
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_MaxSpeedParam);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_MinSpeedParam);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_SkipFreq1_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_SkipFreq2_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_SkipFreq3_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_SkipBand_param);

      //Limits
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_RevSpeedLim_param);

      //Speed info
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_BaseSpeed_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_TotalInertia_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_SpeedUnits_param);
      m_Wizard.RefreshAndGetCachedParameter(m_Wizard.PortNumber, m_MotorCntrl_param);
    }

    /// <summary>
    /// Last Parameter group.
    /// </summary>
    public int LastParameter
    {
      get
      {
        return m_LastParameter;
      }
    }

    /// <summary>
    /// Max value for Dwell
    /// </summary>
    public double DwellMax
    {
      get
      {
        // If parsing the drive's maximum dwell fails, it falls back to 9999.
        if ((m_DwellMax < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_DwellMax_param).piEng.strEngMaxValue, out m_DwellMax) == false))//First, try getting from PowerFlex
        {
          m_DwellMax = 9999;
        }
        return m_DwellMax;
      }
    }

    /// <summary>
    /// The total inertia of the drive
    /// </summary>
    public double TotalInertia
    {
      get
      {
        if ((m_TotalInertia < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_TotalInertia_param).piEng.strEngValue, out m_TotalInertia) == false))//First, try getting from PowerFlex
        {
          m_TotalInertia = 0.1;
        }
        return m_TotalInertia;
      }
    }

    /// <summary>
    /// Method of motor control
    /// </summary>
    public MotorControlTypes MotorControl
    {
      get
      {
        if ((int)m_MotorCntrl < 0)
        {
          int i = m_Wizard.GetCachedParameter(0, m_MotorCntrl_param).InternalValue;
          // Values outside 0 to 5 fall back to SensorlessVector.
          if ((i >= 0) && (i <= 5))//Check that motor control is a valid value.
          {
            m_MotorCntrl = (MotorControlTypes)i;
          }
          else
          {
            m_MotorCntrl = MotorControlTypes.SensorlessVector;
          }
        }
        return m_MotorCntrl;
      }
    }

    /// <summary>
    /// Direction mode
    /// </summary>
    public DirectionModeTypes DirectionMode
    {
      get
      {
        if ((int)m_DirectionMode < 0)
        {
          int i = m_Wizard.GetCachedParameter(0, m_DirectionMode_param).InternalValue;
          // Values outside 0 to 2 fall back to Bipolar.
          if ((i >= 0) && (i <= 2))//Check that direction mode is a valid value.
          {
            m_DirectionMode = (DirectionModeTypes)i;
          }
          else
          {
            m_DirectionMode = DirectionModeTypes.Bipolar;
          }
        }
        return m_DirectionMode;
      }
    }

    /// <summary>
    /// Speed units (Hz or RPM)for the drive
    /// </summary>
    public SpeedUnitsTypes SpeedUnits
    {
      get
      {
        if ((int)m_SpeedUnits < 0)
        {
          int i = m_Wizard.GetCachedParameter(0, m_SpeedUnits_param).InternalValue;
          // Only internal values 1 and 3 mean RPM. Any other value, including an invalid one,
          // means Hz.
          if ((i == 1) || (i == 3))//Check that speed unit is a valid value.
          {
            m_SpeedUnits = SpeedUnitsTypes.RPM;
          }
          else
          {
            m_SpeedUnits = SpeedUnitsTypes.Hz;
          }
        }
        return m_SpeedUnits;
      }
    }

    /// <summary>
    /// Max Speed- speed associated with the max user count number.
    /// </summary>
    public double BaseSpeed_InSpeedUnits
    {
      get
      {
        if (m_BaseSpeed < 0)
        {
          if (double.TryParse(m_Wizard.GetCachedParameter(0, m_BaseSpeed_param).piEng.strEngValue, out m_BaseSpeed) == false)//First, try getting from PowerFlex
          {
            m_BaseSpeed = 1750;
          }
          if (this.SpeedUnits == SpeedUnitsTypes.RPM)
          {
            // In RPM mode the value is divided by 60. For example, 1750 RPM becomes about 29.17
            // per second. The cached value is already converted, so later calls return the
            // converted number.
            m_BaseSpeed = m_BaseSpeed / 60;//Convert to RPS
          }
        }
        return m_BaseSpeed;
      }
    }

    /// <summary>
    /// The minimum value for Speed and Absolute Position.
    /// </summary>
    public double ValueMin
    {
      get
      {
        // The condition is inverted compared with the other getters. A positive value means not
        // yet read, since the real minimum is expected to be negative.
        if ((m_ValueMin > 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_ValueMinMax_param).piEng.strEngMinValue, out m_ValueMin) == false))//First, try getting from PowerFlex
        {
          m_ValueMin = -999998.96;
        }
        return m_ValueMin;
      }
    }

    /// <summary>
    /// The maximum value for Speed and Absolute Position.
    /// </summary>
    public double ValueMax
    {
      get
      {
        if ((m_ValueMax < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_ValueMinMax_param).piEng.strEngMaxValue, out m_ValueMax) == false))//First, try getting from PowerFlex
        {
          m_ValueMax = 999998.96;//Drive default.
        }
        return m_ValueMax;
      }
    }

    /// <summary>
    /// The maximum for deceleration.
    /// </summary>
    public double DecelMax
    {
      get
      {
        if ((m_DecelMax < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_DecelMax_param).piEng.strEngMaxValue, out m_DecelMax) == false))//First, try getting from PowerFlex
        {
          m_DecelMax = 3600;
        }
        return m_DecelMax;
      }
    }

    /// <summary>
    /// The maximum for acceleration.
    /// </summary>
    public double AccelMax
    {
      get
      {
        if ((m_AccelMax < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_AccelMax_param).piEng.strEngMaxValue, out m_AccelMax) == false))//First, try getting from PowerFlex
        {
          m_AccelMax = 3600;
        }
        return m_AccelMax;
      }
    }

    /// <summary>
    /// The skip frequency ranges, where the first number is less than the second number.
    /// </summary>
    public List<Pair<double>> SkipFreqRanges
    {
      get
      {
        // The list is built once and cached until InvalidateValues sets it to null. Callers
        // receive the cached instance itself.
        if (m_SkipFreqRanges == null)
        {
          //First, figure out the skip band ranges
          m_SkipFreqRanges = new List<Pair<double>>();
          // A band below 0.006 is treated as zero, so no ranges apply.
          if (this.SkipBand < 0.006) 
          {
            return m_SkipFreqRanges;
          }
          if (this.SkipFreq1 > 0.006)
          {
            // Each range is centered on its skip frequency, with half the band on each side. For
            // example, a frequency of 30 with a band of 4 gives the range 28 to 32.
            m_SkipFreqRanges.Add(new Pair<double>(this.SkipFreq1 - (this.SkipBand / 2),
              this.SkipFreq1 + (this.SkipBand / 2)));
          }
          if (this.SkipFreq2 > 0.006)
          {
            m_SkipFreqRanges.Add(new Pair<double>(this.SkipFreq2 - (this.SkipBand / 2), 
              this.SkipFreq2 + (this.SkipBand / 2)));
          }
          if (this.SkipFreq3 > 0.006)
          {
            m_SkipFreqRanges.Add(new Pair<double>(this.SkipFreq3 - (this.SkipBand / 2), 
              this.SkipFreq3 + (this.SkipBand / 2)));
          }
          for (int i1 = 0; i1 < m_SkipFreqRanges.Count; i1++)
          {
            // Ranges that fall wholly outside MinSpeed to MaxSpeed are dropped. The index is
            // stepped back so that the element shifted into this slot is examined next.
            if ((m_SkipFreqRanges[i1].Second < this.MinSpeed) || //Skip freq out of range
              (m_SkipFreqRanges[i1].First > this.MaxSpeed))//Skip freq out of range
            {
              m_SkipFreqRanges.RemoveAt(i1);
              i1--;
              continue;
            }
            // Ranges that partly overlap are clamped to the speed limits.
            if (m_SkipFreqRanges[i1].First < this.MinSpeed)
            {
              m_SkipFreqRanges[i1].First = this.MinSpeed;
            }
            if (m_SkipFreqRanges[i1].Second > this.MaxSpeed)
            {
              m_SkipFreqRanges[i1].Second = this.MaxSpeed;
            }
            // This merges the current range with any earlier range whose start or end lies inside
            // it. The earlier entry is removed and both indices step back, so the list ends up
            // holding disjoint ranges.
            for (int j = 0; j < i1; j++)
            {
              if ((m_SkipFreqRanges[j].First <= m_SkipFreqRanges[i1].Second) &&
                (m_SkipFreqRanges[j].First >= m_SkipFreqRanges[i1].First))
              {//Overlapping
                m_SkipFreqRanges[i1].Second = m_SkipFreqRanges[j].Second;
                m_SkipFreqRanges.RemoveAt(j);
                i1--;
                j--;
              }
              else if ((m_SkipFreqRanges[j].Second >= m_SkipFreqRanges[i1].First) &&
                (m_SkipFreqRanges[j].Second <= m_SkipFreqRanges[i1].Second))
              {//Overlapping
                m_SkipFreqRanges[i1].First = m_SkipFreqRanges[j].First;
                m_SkipFreqRanges.RemoveAt(j);
                i1--;
                j--;
              }
            }
          }
        }
        return m_SkipFreqRanges;
      }
    }

    /// <summary>
    /// Skip Freq 1
    /// </summary>
    public double SkipFreq1
    {
      get
      {
        if ((m_SkipFreq1 < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_SkipFreq1_param).Value, out m_SkipFreq1) == false))//First, try getting from PowerFlex
        {
          // If parsing fails, the default is 50000, which is above the usual speed limits, so
          // SkipFreqRanges then drops that range.
          m_SkipFreq1 = 50000;
        }
        return m_SkipFreq1;
      }
    }

    /// <summary>
    /// Skip Freq 2
    /// </summary>
    public double SkipFreq2
    {
      get
      {
        if ((m_SkipFreq2 < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_SkipFreq2_param).Value, out m_SkipFreq2) == false))//First, try getting from PowerFlex
        {
          m_SkipFreq2 = 50000;
        }
        return m_SkipFreq2;
      }
    }

    /// <summary>
    /// Skip Freq 3
    /// </summary>
    public double SkipFreq3
    {
      get
      {
        if ((m_SkipFreq3 < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_SkipFreq3_param).Value, out m_SkipFreq3) == false))//First, try getting from PowerFlex
        {
          m_SkipFreq3 = 50000;
        }
        return m_SkipFreq3;
      }
    }

    /// <summary>
    /// The skip band- how far from the skip frequency the drive will avoid.
    /// </summary>
    public double SkipBand
    {
      get
      {
        if ((m_SkipBand < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_SkipBand_param).Value, out m_SkipBand) == false))//First, try getting from PowerFlex
        {
          // A band of 0 turns off all skip ranges.
          m_SkipBand = 0;
        }
        return m_SkipBand;
      }
    }

    /// <summary>
    /// Speed S-Curve
    /// </summary>
    public double SCurve
    {
      get
      {

        // No drive parameter is read here. The value is set to 0 on first access and returned.
        if (m_sCurve < 0)
        {
          m_sCurve = 0;
          return m_sCurve;
        }
        return m_sCurve;
      }
    }

    /// <summary>
    /// The maximum speed limit
    /// </summary>
    public double MaxSpeed
    {
      get
      {
        if ((m_dMaxSpeed < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_MaxSpeedParam).Value, out m_dMaxSpeed) == false))//First, try getting from PowerFlex
        {
          m_dMaxSpeed = 24000;
        }
        return m_dMaxSpeed;
      }
    }

    /// <summary>
    /// The reverse speed limit
    /// </summary>
    public double ReverseSpeedLimit
    {
      get
      {
        // A positive value means not yet computed. The result is always zero or negative, so once
        // it has been computed this block does not run again until InvalidateValues.
        if (m_RevSpeedLim > 0)
        {
          // A separate reverse limit is read only for bipolar direction with FVC vector control.
          // Otherwise, reverse speed is the negative of MaxSpeed.
          if ((this.DirectionMode != DirectionModeTypes.Bipolar) ||
            (MotorControl != MotorControlTypes.FVC_Vector))
          {
            m_RevSpeedLim = -this.MaxSpeed;
          }

          else if (double.TryParse(m_Wizard.GetCachedParameter(0, m_RevSpeedLim_param).Value, out m_RevSpeedLim) == false)
          {
            m_RevSpeedLim = -24000;
          }

          // A reverse limit of about zero is treated as no limit, and it becomes -MaxSpeed.
          if (Math.Abs(m_RevSpeedLim) <= .001)
          {
            m_RevSpeedLim = -this.MaxSpeed;
          }
          // The result is clamped so it never goes past -MaxSpeed. For example, with MaxSpeed 60
          // and a read value of -80, the result is -60.
          m_RevSpeedLim = Math.Max(m_RevSpeedLim, -this.MaxSpeed);
        }
        return m_RevSpeedLim;
      }
    }

    /// <summary>
    /// The minimum speed limit
    /// </summary>
    public double MinSpeed
    {
      get
      {
        if ((m_dMinSpeed < 0) &&
          (double.TryParse(m_Wizard.GetCachedParameter(0, m_MinSpeedParam).Value, out m_dMinSpeed) == false))//First, try getting from PowerFlex
        {
          m_dMinSpeed = 0;
        }
        return m_dMinSpeed;
      }
    }

    /// <summary>
    /// Returns if positioning is allowed
    /// </summary>
    public bool PositioningAllowed
    {
      get
      {
        // Positioning requires both FVC vector motor control and an internal value of 3 on
        // parameter 80. The constructor subscribes to changes on both parameters.
        return ((MotorControl == MotorControlTypes.FVC_Vector) &&
          (m_Wizard.GetCachedParameter(new ParameterID(m_Wizard.PortNumber, 80, ParameterType.RealParameter)).InternalValue == 3));
      }
    }

    /// <summary>
    /// Encoder PPR
    /// </summary>
    public int EncoderPPR
    {
      get
      {
        // This is read from the drive on every access rather than cached. A negative value falls
        // back to 1024.
        m_nEndcoderPPR = m_Wizard.GetCachedParameter(0, m_EncoderPPR_param).InternalValue;
        if (m_nEndcoderPPR < 0)
        {
          m_nEndcoderPPR = 1024;
        }
        return m_nEndcoderPPR;
      }
    }

    /// <summary>
    /// Counts per unit
    /// </summary>
    public int CountsPerUnit
    {
      get
      {
        // This is read on every access. A negative value gives 4096, and zero becomes 1 so the
        // result is never zero.
        m_nCountsPerUnit = m_Wizard.GetCachedParameter(0, m_CountsPerUnit_param).InternalValue;
        if (m_nCountsPerUnit < 0)
        {
          m_nCountsPerUnit = 4096;
        }
        else if (m_nCountsPerUnit == 0)
        {
          m_nCountsPerUnit = 1;
        }
        return m_nCountsPerUnit;
      }
    }

    /// <summary>
    /// Returns if parameter is used by step type.
    /// </summary>
    /// <param name="StepType"></param>
    /// <param name="Parameter"></param>
    /// <returns></returns>
    public static bool IsParameterUsed(StepTypeEnums StepType, StepParamEnums Parameter)
    {        
      // Rows follow the StepTypeEnums order and columns follow the StepParamEnums order. An
      // out-of-range enum value throws IndexOutOfRangeException.
      return (StepParamUsedWithType[(int)StepType, (int)Parameter]);
    }

    //WARNING: This order must match the indexing within the "Task 3. Edit Steps" page.
    private static readonly bool[,] StepParamUsedWithType =
      new bool[,]//This is indexed by DatalistProfile_StepType, then StepParamEnums order.
      { {true, false, false, true, false, true, false, false},//DatalistProfile_StepType.Vel
       {true, true, true, true, true, true, true, true},//DatalistProfile_StepType.HomeProtocol
       {true, true, true, true, true, false, false, true},//DatalistProfile_StepType.Gearing
       {true, true, true, true, true, true, true, true},//DatalistProfile_StepType.Pos_AbsPos
       {true, true, true, true, true, true, true, true},//DatalistProfile_StepType.Pos_IncRel
       {true, true, true, true, true, false, false, true},//DatalistProfile_StepType.Pos_GoToLimit
       {true, true, true, true, true, true, false, true},//DatalistProfile_StepType.Pos_FixedPos
       {true, false, false, false, false, true, false, false},//DatalistProfile_StepType.Vel_DigInput
       {true, true, true, true, true, true, false, true}//DatalistProfile_StepType.Adv_Exponential           
      };

    /// <summary>
    /// Gets a list of steps that are currently used for execution.
    /// </summary>
    public BindingList<StepInfo> Steps
    {
      get
      {
        return m_StepInformation;
      }
    }

    /// <summary>
    /// Gets an order where the step will be executed. If the steps are not getting currently used, then the execution number will be -1.
    /// </summary>
    /// <param name="stepInfo">Step</param>
    /// <returns>Index of location in execution order. -1 if step isn't getting used in the execution.</returns>
    public int GetExecutionIndex(StepInfo stepInfo)
    {
      if (!m_ExecutionNumbers.ContainsKey(stepInfo))
      {
        return -1;
      }
      return m_ExecutionNumbers[stepInfo];
    }


    /// <summary>
    /// This gets the execution order
    /// </summary>
    public ReadOnlyCollection<StepInfo> ExecutionOrder
    {
      get
      {
        // A new read-only wrapper is returned on each call. It still reflects later rebuilds of
        // the underlying list.
        return new ReadOnlyCollection<StepInfo>(m_ExecutionOrder);
      }
    }

    /// <summary>
    /// This gets the count of how many steps are executed
    /// </summary>
    public int NumberOfExecutedSteps
    {
      get
      {
        return m_ExecutionOrder.Count;
      }
    }

    /// <summary>
    /// Gets the steps that executed before the passed in step's execution order.
    /// </summary>
    /// <param name="step">Step</param>
    /// <returns>List of steps or null of this step is not getting used.</returns>
    private List<StepInfo> GetPriorStepExecution(StepInfo step)
    {
      if (!m_ExecutionNumbers.ContainsKey(step))
      {
        return null;
      }
      int index = m_ExecutionNumbers[step];
      if (index == -1)
      {
        return null;
      }
      List<StepInfo> priorSteps = new List<StepInfo>();
      // The steps that run before this one are the entries from the start of the order up to its
      // execution index, not including the step itself.
      for (int i = 0; i < index; i++)
      {
        priorSteps.Add(m_ExecutionOrder[i]);
      }
      return priorSteps;
    }

    /// <summary>
    /// Gets if step is getting used.
    /// </summary>
    /// <param name="step">Step to check.</param>
    /// <returns>True if step is used in the execution.</returns>
    public bool GetIsStepUsed(StepInfo step)
    {
      if (!m_ExecutionNumbers.ContainsKey(step))
      {
        return false;
      }
      return m_ExecutionNumbers[step] != -1;
    }

    /// <summary>
    /// Step that occurs before the passed in step.
    /// </summary>
    /// <param name="step">Step to get the step that occurs before.</param>
    /// <returns>The step that occurs before or null if it is the first step or not getting used.</returns>
    public StepInfo GetPrevStepInExecuteOrder(StepInfo step)
    {
      if (!m_ExecutionNumbers.ContainsKey(step))
      {
        return null;
      }
      int index = m_ExecutionNumbers[step];
      // The first step in the order (index 0) and unused steps (index -1) both have no previous
      // step.
      if ((index == 0) || (index == -1))
      {
        return null;
      }
      return m_ExecutionOrder[index - 1];
    }

    /// <summary>
    /// Gets the step at some point in execution order.
    /// </summary>
    /// <param name="orderIndex">Execution order index.</param>
    /// <returns>StepInfo if exists at orderIndex, or null if not.</returns>
    public StepInfo GetStepInExecutionOrder(int orderIndex)
    {
      // Only the upper bound is checked, so a negative index throws.
      if (m_ExecutionOrder.Count <= orderIndex)
      {
        return null;
      }
      return m_ExecutionOrder[orderIndex];
    }


    /// <summary>
    /// The starting step. If the starting step is linked to a digital input, then the first step will be returned.
    /// </summary>
    /// <returns></returns>
    public StepInfo StartingStep
    {
      get
      {
        if (this.StartingStepViaDigitalIn)
        {
          return m_StepInformation[0];
        }
        // Only the low 5 bits hold the start step, giving 0 to 31. Zero, or anything above 16,
        // falls back to step 1. For example, a raw value of 0x23 masks to 3, which is the step at
        // index 2.
        int nStartStep = m_Wizard.GetCachedParameter(0, 705).InternalValue & 0x1F;
        if ((nStartStep <= 0) || (nStartStep > 16))
        {
          return m_StepInformation[0];
        }
        return m_StepInformation[nStartStep - 1];
      }
      set
      {
        //Clear the old Start Step and then set the new one
        m_Wizard.GetCachedParameter(0, 705).SetInternalValue(
          (m_Wizard.GetCachedParameter(0, 705).InternalValue & ~0x1F) |
          (0x1F & ((int)value.Step)));
      }
    }

    /// <summary>
    /// Returns true if the starting step is set using the digital inputs.
    /// </summary>
    public bool StartingStepViaDigitalIn
    {
      get
      {
        for (int digInHook = 361; digInHook <= 366; digInHook++)//Digital Input Hookup parameters, 20-25
        {
          CachedParameter cpDigIn =
          m_Wizard.GetCachedParameter(0, digInHook);
          // Hookup values from 52 to 56 on any of the six inputs mean the start step comes from
          // digital inputs. In that case StartingStep always reports step 1.
          if ((cpDigIn.InternalValue >= 52) && (cpDigIn.InternalValue <= 56))
          {
            return true;
          }
        }
        return false;
      }
    }
  }
}
