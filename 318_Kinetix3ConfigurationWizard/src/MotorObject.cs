/*
 * MotorObject holds one motor's electrical, mechanical, feedback and thermal settings in plain
 * fields behind get/set properties, and its Set methods copy those stored values into drive
 * parameter objects that the caller passes in. Numeric values go to K3ParameterFloat as text made
 * with ToString, which follows the current culture's number format, while flags and codes go to
 * K3ParameterEnum as integers. Callers fill the properties first and then call whichever Set
 * methods apply, for example the linear or the rotary ones. No Set method changes the object's own
 * state, so calls can be repeated or made in any order.
 */
namespace Kinetix3_Configuration_Wizard
{
    public class MotorObject
    {
        private string m_motorModel;
        private int m_motorID;
        /// <summary>
        /// Passed straight to the drive by SetMotorType with no mapping, so it must already hold
        /// the code the enum parameter expects.
        /// </summary>
        private int m_motorType;

        /// <summary>
        /// SetMotorFlag writes false as 0 and true as 1.
        /// </summary>
        private bool m_motorFlag;

        /// <summary>
        /// Decides whether SetAutoMotorIden writes the enabled or the disabled choice.
        /// </summary>
        private bool m_motorAutoIdent;
        private float m_electResistance;
        private float m_electInductance;
        private int m_electRatedVoltage;
        private float m_intermittentCurrent;
        private float m_continuousCurrent;

        /// <summary>
        /// One field serves both SetMaxRotarySpeed and SetMaxLinearSpeed, so both write the same
        /// number.
        /// </summary>
        private double m_maximumSpeed;

        //Linear Parameters
        private int m_linesPerMeter;
        private float m_forceConstant;

        //Rotary Parameters
        private double m_mass;
        private float m_electricalCycleLength;
        private float m_torqueConstant;
        private double m_inertia;
        private int m_linesPerRevolution;
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit.
        /// </summary>
        private byte m_polesPerRevolution;
        /// <summary>
        /// Only the codes 1 and 4 lead to a write in SetEncoderType; any other value writes
        /// nothing.
        /// </summary>
        private int m_encoderType;
        private float m_hallInputOffset;
        /// <summary>
        /// Only the codes 1 and 2 lead to a write in SetStartupType; any other value writes
        /// nothing.
        /// </summary>
        private int m_startupID;
        private bool m_integralLimits;
        private bool m_integralThermostat;
        private bool m_swProtection;

        //Thermal parameters
        private double m_rthWE;
        private double m_cthWE;
        private double m_rthWA;
        private double m_cthWA;

        public string MotorModel
        {
            get { return m_motorModel; }
            set { m_motorModel = value; }
        }

        public int MotorID
        {
            get { return m_motorID; }
            set { m_motorID = value; }
        }

        public int MotorType
        {
            get { return m_motorType; }
            set { m_motorType = value; }
        }

        public bool MotorFlag
        {
            get { return m_motorFlag; }
            set { m_motorFlag = value; }
        }

        public bool MotorAutoIdent
        {
            get { return m_motorAutoIdent; }
            set { m_motorAutoIdent = value; }
        }

        public float ElectResistance
        {
            get { return m_electResistance; }
            set { m_electResistance = value; }
        }

        public float ElectInductance
        {
            get { return m_electInductance; }
            set { m_electInductance = value; }
        }
        public int ElectRatedVoltage
        {
            get { return m_electRatedVoltage; }
            set { m_electRatedVoltage = value; }
        }
        public float IntermittentCurrent
        {
            get { return m_intermittentCurrent; }
            set { m_intermittentCurrent = value; }
        }
        public float ContinuousCurrent
        {
            get { return m_continuousCurrent; }
            set { m_continuousCurrent = value; }
        }

        /// <summary>
        /// Feeds both maximum speed writers, whether the motor is linear or rotary.
        /// </summary>
        public double MaximumSpeed
        {
            get { return m_maximumSpeed; }
            set { m_maximumSpeed = value; }
        }

        //Properties for the new added parameters
        public int LinesPerMeter
        {
            get { return m_linesPerMeter; }
            set { m_linesPerMeter = value; }
        }

        public float ForceConstant
        {
            get { return m_forceConstant; }
            set { m_forceConstant = value; }
        }

        public double Mass
        {
            get { return m_mass; }
            set { m_mass = value; }
        }

        public float ElectricalCycleLength
        {
            get { return m_electricalCycleLength; }
            set { m_electricalCycleLength = value; }
        }

        public float TorqueConstant
        {
            get { return m_torqueConstant; }
            set { m_torqueConstant = value; }
        }

        public double Inertia
        {
            get { return m_inertia; }
            set { m_inertia = value; }
        }

        public int LinesPerRevolution
        {
            get { return m_linesPerRevolution; }
            set { m_linesPerRevolution = value; }
        }

        /// <summary>
        /// A caller with an int count must cast it, and values above 255 wrap.
        /// </summary>
        public byte PolesPerRevolution
        {
            get { return m_polesPerRevolution; }
            set { m_polesPerRevolution = value; }
        }

        public int EncoderType
        {
            get { return m_encoderType; }
            set { m_encoderType = value; }
        }

        public float HallInputOffset
        {
            get { return m_hallInputOffset; }
            set { m_hallInputOffset = value; }
        }

        public int StartupID
        {
            get { return m_startupID; }
            set { m_startupID = value; }
        }

        public bool IntegralLimits
        {
            get { return m_integralLimits; }
            set { m_integralLimits = value; }
        }

        public bool IntegralThermostat
        {
            get { return m_integralThermostat; }
            set { m_integralThermostat = value; }
        }

        public bool SWProtection
        {
            get { return m_swProtection; }
            set { m_swProtection = value; }
        }

        //Properties for the thermal parameters
        public double RthWE
        {
            get { return m_rthWE; }
            set { m_rthWE = value; }
        }

        public double CthWE
        {
            get { return m_cthWE; }
            set { m_cthWE = value; }
        }

        public double RthWA
        {
            get { return m_rthWA; }
            set { m_rthWA = value; }
        }

        public double CthWA
        {
            get { return m_cthWA; }
            set { m_cthWA = value; }
        }

        /// <summary>
        /// Starting with auto identification off means SetAutoMotorIden writes the disabled choice
        /// unless MotorAutoIdent is set to true first.
        /// </summary>
        public MotorObject()
        {
            m_motorAutoIdent = false;
        }

        /// <summary>
        /// Writes the value with WriteParaValueNoOp, then sets the list item's text and the
        /// selected index so the choice shown matches the value. For example, MotorAutoIdent false
        /// writes 0, shows DisableText and selects index 0.
        /// </summary>
        public void SetAutoMotorIden(K3ParameterEnum motorAutoIden)
        {
            //We want to disable auto motor identification in this tool
            if (m_motorAutoIdent == false)
            {
                // The value, the text and the index all change together, so the displayed choice
                // stays in step with the written value.
                motorAutoIden.WriteParaValueNoOp(0);
                motorAutoIden.ListItem.SetValueString(My.Resources.Resources.DisableText);
                motorAutoIden.SelectIndex = 0;
            }
            else
            {
                motorAutoIden.WriteParaValueNoOp(1);
                motorAutoIden.ListItem.SetValueString(My.Resources.Resources.EnableText);
                motorAutoIden.SelectIndex = 1;
            }
        }

        /// <summary>
        /// Maps the stored flag onto the two enum values 0 and 1.
        /// </summary>
        public void SetMotorFlag(K3ParameterEnum motorFlag)
        {
            if (m_motorFlag == false)
            {
                motorFlag.WriteParamValue(0); //It should be zero for untuned sensorles
            }
            else
            {
                motorFlag.WriteParamValue(1); //It should be one for tuned sensorless
            }
        }

        //All functions below are writing Training Parameters
        public void SetMotorType(K3ParameterEnum motorType)
        {
            // The raw int is written as is, so a code the parameter does not list reaches it
            // unchanged.
            motorType.WriteParamValue(m_motorType);
        }

        public void SetElectRatedVoltage(K3ParameterFloat ElectRatedVoltage)
        {
            // The int is written as text, so a rated voltage of 400 is sent as "400".
            ElectRatedVoltage.WriteParamValue(m_electRatedVoltage.ToString());
        }
        /// <summary>
        /// The float is formatted by ToString, so 1.5 becomes "1.5" in a culture with a point and
        /// "1,5" in one with a comma.
        /// </summary>
        public void SetElectResistance(K3ParameterFloat ElectResistance)
        {
            ElectResistance.WriteParamValue(m_electResistance.ToString());
        }
        public void SetElectInductance(K3ParameterFloat ElectInductance)
        {
            ElectInductance.WriteParamValue(m_electInductance.ToString());
        }
        public void SetIntermittentCurrent(K3ParameterFloat IntermittentCurrent)
        {
            IntermittentCurrent.WriteParamValue(m_intermittentCurrent.ToString());
        }
        public void SetContinuousCurrent(K3ParameterFloat ContinuousCurrent)
        {
            ContinuousCurrent.WriteParamValue(m_continuousCurrent.ToString());
        }

        /// <summary>
        /// Maps the stored encoder code onto the drive's own numbering: 1 is written as 0 and 4 as
        /// 1.
        /// </summary>
        public void SetEncoderType(K3ParameterEnum EncoderType)
        {
            //We want to set thigns according to motor type a user selects
            //We don't need to show these options to the user because we
            //will determine it automatically
            
            if (m_encoderType == 1)
            {
                EncoderType.WriteParamValue(0);//Forward Quad Res(Sensorless)
            }
            else if (m_encoderType == 4)
            {
                EncoderType.WriteParamValue(1);//Absolute
            }
        }

        /// <summary>
        /// Maps the stored startup code onto the drive's numbering: 1 is written as 0 and 2 as 1.
        /// </summary>
        public void SetStartupType(K3ParameterEnum StartupType)
        {
            //We want to set thigns according to motor type a user selects
            //We don't need to show these options to the user because we
            //will determine it automatically
            if (m_startupID == 1)
            {
                StartupType.WriteParamValue(0); //Sensorless			   
            }
            else if (m_startupID == 2)
            {
                StartupType.WriteParamValue(1);//Direct Position
            }
        }

        /// <summary>
        /// The offset is written as text through ToString, like the other float values.
        /// </summary>
        public void SetHallInputOffset(K3ParameterFloat HallInputOffset)
        {
            HallInputOffset.WriteParamValue(m_hallInputOffset.ToString());
        }

        /// <summary>
        /// Writes false as 0 and true as 1.
        /// </summary>
        public void SetIntegralLimits(K3ParameterEnum IntegralLimits)
        {
            if (m_integralLimits == false)
            {
                IntegralLimits.WriteParamValue(0);
            }
            else
            {
                IntegralLimits.WriteParamValue(1);
            }
        }

        /// <summary>
        /// Writes false as 0 and true as 1.
        /// </summary>
        public void SetIntegralThermostat(K3ParameterEnum IntegralThermostat)
        {
            if (m_integralThermostat == false)
            {
                IntegralThermostat.WriteParamValue(0);
            }
            else
            {
                IntegralThermostat.WriteParamValue(1);
            }
        }

        /// <summary>
        /// Writes false as 0 and true as 1.
        /// </summary>
        public void SetSwProtection(K3ParameterEnum SwProtection)
        {
            if (m_swProtection == false)
            {
                SwProtection.WriteParamValue(0);
            }
            else
            {
                SwProtection.WriteParamValue(1);
            }
        }

        /// <summary>
        /// The torque constant is a float turned into text before it is written.
        /// </summary>
        public void SetTorqueConstant(K3ParameterFloat torqueConstant)
        {
            torqueConstant.WriteParamValue(m_torqueConstant.ToString());
        }
        public void SetInertia(K3ParameterFloat Inertia)
        {
            // Inertia is a double, so its ToString can carry more digits than the float values.
            Inertia.WriteParamValue(m_inertia.ToString());
        }
        public void SetMaxRotarySpeed(K3ParameterFloat MaxRotarySpeed)
        {
            // Uses the shared maximum speed field, the same one SetMaxLinearSpeed writes.
            MaxRotarySpeed.WriteParamValue(m_maximumSpeed.ToString());
        }
        public void SetPolesRevolution(K3ParameterFloat PolesRevolution)
        {
            // The byte count is written as text through a float parameter, so 8 poles becomes "8".
            PolesRevolution.WriteParamValue(m_polesPerRevolution.ToString());
        }
        public void SetLinesRevolution(K3ParameterFloat LinesRevolution)
        {
            // The int line count is written as text, so 2048 becomes "2048".
            LinesRevolution.WriteParamValue(m_linesPerRevolution.ToString());
        }

        public void SetMaxLinearSpeed(K3ParameterFloat MaxLinearSpeed)
        {
            // Writes the same shared maximum speed field as SetMaxRotarySpeed.
            MaxLinearSpeed.WriteParamValue(m_maximumSpeed.ToString());
        }

        public void SetMass(K3ParameterFloat Mass)
        {
            // Mass is a double turned into text before it is written.
            Mass.WriteParamValue(m_mass.ToString());
        }

        public void SetLinesPerMeter(K3ParameterFloat linesPerMeter)
        {
            // The int line count is written as text through a float parameter.
            linesPerMeter.WriteParamValue(m_linesPerMeter.ToString());
        }

        public void SetForceConstant(K3ParameterFloat forceConstant)
        {
            // The force constant is a float turned into text before it is written.
            forceConstant.WriteParamValue(m_forceConstant.ToString());
        }

        public void SetElectricalCycleLen(K3ParameterFloat ElecCycleLen)
        {
            // The electrical cycle length is a float turned into text before it is written.
            ElecCycleLen.WriteParamValue(m_electricalCycleLength.ToString());
        }

        //Functions for the thermal parameters
        public void SetRthWE(K3ParameterFloat RthWE)
        {
            // Each thermal value goes to its own parameter as text made with ToString.
            RthWE.WriteParamValue(m_rthWE.ToString());
        }
        public void SetCthWE(K3ParameterFloat CthWE)
        {
            CthWE.WriteParamValue(m_cthWE.ToString());
        }
        public void SetRthWA(K3ParameterFloat RthWA)
        {
            RthWA.WriteParamValue(m_rthWA.ToString());
        }
        public void SetCthWA(K3ParameterFloat CthWA)
        {
            CthWA.WriteParamValue(m_cthWA.ToString());
        }
    }
}
