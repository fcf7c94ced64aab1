// Constants and small types of the Kinetix 3 configuration wizard that no file of the tree
// declares: register addresses, status bits, fault codes, limits and task codes of the drive.
// Written from their callers; the numbers are chosen (the drive's register map is not in the tree).
namespace Kinetix3_Configuration_Wizard
{
    /// <summary>Bit positions of the drive's status words, fault codes, operating modes, motor data limits and the monitor and status register blocks.</summary>
    public static class KConstantHelper
    {
        public const int MONITOR_DATA = 8000;
        public const int OFFSET_STATUS_LIST = 200;
        public const int STATUS_VALUE_OFFSET = 1;
        public const int STATUS_LIST = 8200;
        public const int ISN_BAT = 1;
        public const int ISN_CNT = 2;
        public const int ISN_PRE = 3;
        public const int ISN_OCC = 4;
        public const int ISN_OSC = 5;
        public const int ISN_PIN = 6;
        public const int ISN_CAP = 7;
        public const int ISN_MTROT = 8;
        public const int ISN_IPFT = 9;
        public const int ISN_UDVTG = 10;
        public const int ISN_OVVTG = 11;
        public const int ISN_HFAIL = 12;
        public const int ISN_OVSPD = 13;
        public const int ISN_POSER = 14;
        public const int ISN_CONOL = 15;
        public const int ISN_DRVOL = 16;
        public const int ISN_SENSR = 17;
        public const int ISN_NOTHM = 18;
        public const int ISN_ENCDE = 19;
        public const int ISN_ENCOP = 20;
        public const int ISN_ENCPE = 21;
        public const int ISN_DRVOT = 22;
        public const int ISN_ACOFF = 23;
        public const int ISN_PINIT = 24;
        public const int ISN_OFSET = 25;
        public const int ISN_CHSUM = 26;
        public const int ISN_CPUFT = 27;
        public const int ISN_HWARE = 28;
        public const int ISN_RANGE = 29;
        public const int ISN_DINIT = 30;
        public const int ISN_SHTOL = 31;
        public const int ISN_SHTOC = 32;
        public const int ISN_ABSBE = 33;
        public const int ISN_ABSOS = 34;
        public const int ISN_ABSCT = 35;
        public const int ISN_ENCCT = 36;
        public const int ISN_DSETUP = 37;
        public const int ISN_CABLE = 38;
        public const int ISN_INSOL = 39;
        public const int ISN_MATCH = 40;
        public const int ISN_PWROL = 41;
        public const int ISN_ENCTP = 42;
        public const int ISN_ENCCE = 43;
        public const int ISN_SERCE = 44;
        public const int ISN_CDFRE = 45;
        public const int ISN_ESTOP = 46;
        public const int ISN_IRANG = 47;
        public const int ISN_OVCUR = 48;
        public const int ISN_FOLLOW_NONE = 0;
        public const int ISN_ANALOG_VEL_NONE = 1;
        public const int ISN_ANALOG_CUR_NONE = 2;
        public const int ISN_ANALOG_VEL_FOLLOW = 3;
        public const int ISN_ANALOG_CUR_FOLLOW = 4;
        public const int ISN_ANALOG_CUR_VEL = 5;
        public const int ISN_PRESET_VEL_NONE = 6;
        public const int ISN_PRESET_VEL_FOLLOW = 7;
        public const int ISN_PRESET_VEL_VEL = 8;
        public const int ISN_PRESET_VEL_CUR = 9;
        public const int ISN_INDEX_NONE = 10;
        public const int BOATTR_BRAKE = 0;
        public const int BOATTR_NEGERR = 1;
        public const int BOATTR_POSERR = 2;
        public const int BOATTR_ABPOSVALID = 3;
        public const int BOATTR_WITHINNEARWIN = 4;
        public const int BOATTR_VELLIMITED = 5;
        public const int BOATTR_INTINHIBIT = 6;
        public const int BOATTR_CURLIMITED = 7;
        public const int BOATTR_CURLIMITNEG = 8;
        public const int BOATTR_CURLIMITPOS = 9;
        public const int HALL_BIT1 = 0;
        public const int HALL_BIT2 = 1;
        public const int HALL_BIT3 = 2;
        public const int DIGITAL_BIT1 = 0;
        public const int DIGITAL_BIT2 = 1;
        public const int DIGITAL_BIT3 = 2;
        public const int DIGITAL_BIT4 = 3;
        public const int DIGITAL_BIT5 = 4;
        public const int DIGITAL_BIT6 = 5;
        public const int DIGITAL_BIT7 = 6;
        public const int DIGITAL_BIT8 = 7;
        public const int DIGITAL_BIT9 = 8;
        public const int DIGITAL_BIT10 = 9;
        public const int BOATTR_PRESET_SEL0 = 10;
        public const int BOATTR_PRESET_SEL1 = 11;
        public const int BOATTR_PRESET_SEL2 = 12;
        public const int BOATTR_PRESET_DIR = 13;
        public const int Index_Home = 0;
        public const int Index_SHoming = 1;
        public const int Index_SING = 2;
        public const int Index_ING = 3;
        public const int Index_MRef = 4;
        public const int Index_SPT = 5;
        public const int Index_SST = 6;
        public const int Index_SSP = 7;
        public const int Index_SerR = 8;
        public const int Index_SS0 = 9;
        public const int Index_SS1 = 10;
        public const int Index_SS2 = 11;
        public const int Index_SS3 = 12;
        public const int Index_SS4 = 13;
        public const int Index_SS5 = 14;
        public const int MAX_TORQUE_CONSTANT = 1000000;
        public const int MIN_TORQUE_CONSTANT = 0;
        public const int MIN_INERTIA = 0;
        public const int MAX_POLES_REVOLUTION = 200;
        public const int MIN_POLES = 1;
        public const int MAX_FORCE_CONSTANT = 1000000;
        public const int MIN_FORCE_CONSTANT = 0;
        public const int MIN_MASS = 0;
        public const int MAX_ELEC_CYCLE = 1000000;
        public const int MIN_ELEC_CYCLE = 1;
        public const int MAX_INTEGRAL_LIMITS = 1000000;
        public const int MIN_INTEGRAL_LIMITS = 0;
        public const int MAX_RATED_VOLTAGE = 1000000;
        public const int MIN_RATED_VOLTAGE = 0;
        public const int MAX_RESISTANCE = 1000000;
        public const int MIN_RESISTANCE = 0;
        public const int MAX_INDUCTANCE = 1000000;
        public const int MIN_INDUCTANCE = 0;
        public const int MAX_ROTARY_SPEED = 1000000;
        public const int MIN_ROTARY_SPEED = 0;
        public const int MAX_LINEAR_SPEED = 1000000;
        public const int MIN_LINEAR_SPEED = 0;
        public const int MAX_CURRENT = 10000;
        public const int MIN_CURRENT = 0;
        public const int MAX_HALL_INPUT_OFFSET = 180;
        public const int MIN_HALL_INPUT_OFFSET = -180;
        public const int MAX_LINES_REVOLUTION = 1000000;
        public const int MIN_LINES = 1;
        public const int MAX_LINES_METER = 1000000;
        public const int MIN_LINES_METER = 1;
        public const int MIN_RTH_WE = 0;
        public const int MIN_CTH_WE = 0;
        public const int MIN_RTH_WA = 0;
        public const int MIN_CTH_WA = 0;
    }

    /// <summary>Register addresses of the motor data (two registers each, from 7600).</summary>
    public static class K3ParamAddr
    {
        public const int MOTOR_FLAG = 7600;
        public const int MOTOR_TYPE = 7602;
        public const int TORQUE_CONSTANT = 7604;
        public const int INERTIA = 7606;
        public const int POLES_REVOLUTION = 7608;
        public const int FORCE_CONSTANT = 7610;
        public const int MASS = 7612;
        public const int ELEC_CYCLE = 7614;
        public const int INTEGRAL_LIMITS = 7616;
        public const int RATED_VOLTAGE = 7618;
        public const int RESISTANCE = 7620;
        public const int INDUCTANCE = 7622;
        public const int MAX_ROTARY_SPEED = 7624;
        public const int MAX_LINEAR_SPEED = 7626;
        public const int INTERMITTENT_CURRENT = 7628;
        public const int CONTINUOUS_CURRENT = 7630;
        public const int ENCODER_TYPE = 7632;
        public const int COMMUTATION = 7634;
        public const int SINUSOIDAL_STARTUP = 7636;
        public const int HALL_INPUT_OFFSET = 7638;
        public const int LINE_REVOLUTIONCM = 7640;
        public const int LINE_METER = 7642;
        public const int INTEGRAL_THERM = 7644;
        public const int SW_PROTECTION = 7646;
        public const int RTHWE = 7648;
        public const int CTHWE = 7650;
        public const int RTHWA = 7652;
        public const int CTHWA = 7654;
    }

    /// <summary>Register sizes, the drive's task and logic command registers, and the restart request.</summary>
    public static class K3Constants
    {
        public const int REG_ADDR64_SIZE = 2;
        public const int REG_ADDR_SIZE = 1;
        public const int MAX_DINT_VALUE = int.MaxValue;
        public const int K3DRIVE_ID = 0;
        public const int INNER_TASK_CMD = 1004;
        public const int INNER_TASK_WRITE_PARAMETER = 1;
        public const int WRITE_TIMEOUT = 3000;
        public const int INNER_TASK_STATUS = 1005;
        public const int INNER_TASK_STATUS_IN_PROGRESS = 1;
        public const int LOGIC_COMMAND = 1010;
        public const int RESTART_DEVICE_REPLY_DATA_LENGTH = 4;
        public const int RESTART_MONITOR = 1;
        public const int RESTART_DEVICE_TARGET_SUB = 0;
        public const int RESTART_DEVICE_OP_CODE = 5;
        public const int RESTART_DEVICE_SUB_OP_CODE = 1;
        public const int RESTART_DEVICE_DATA_LENGTH = 4;
        public const int TASK_CMD_OTHER_FUN = 1007;
        public const int TASK_STATUS_OTHER_FUN = 1008;
        public const int TASK_FUNC_STATISIFY = 0;
        public const int AUTO_TASK_CMD = 1002;
        public const int AUTO_TASK_STATUS = 1003;
    }

    /// <summary>The monitor and status items of the drive, by their place in the status list.</summary>
    public static class MonitorItemType
    {
        public const int ANALOG_CMD_VELOCITY = 0;
        public const int ANALOG_CMD_CURRENT = 1;
        public const int BUS_VOLTAGE = 2;
        public const int COMM_ANGLE = 3;
        public const int FEEDBACK_ANGLE = 4;
        public const int TOTAL_FEEDBACK_POS = 5;
        public const int FAULT_STATUS = 6;
        public const int MOTOR_TEMPERATURE = 7;
        public const int DRIVE_UTILIZATION = 8;
        public const int OP_MODE_STATUS = 9;
        public const int BOATTRabit = 10;
        public const int FEEDBACK_POS = 11;
        public const int MASTER_POS = 12;
        public const int FOLLOWER_POS = 13;
        public const int POSITION_ERROR = 14;
        public const int POS_CMD_COUNT_FREQ = 15;
        public const int BOATTR_POSERR = 16;
        public const int VEL_FBACK = 17;
        public const int VEL_COMMAND = 18;
        public const int VEL_ERROR = 19;
        public const int CUR_COMMAND = 20;
        public const int CUR_FBACK = 21;
        public const int CUR_U = 22;
        public const int CUR_V = 23;
        public const int CUR_W = 24;
        public const int HALL_STATE = 25;
        public const int DIGITAL_INPUTS = 26;
        public const int SHUNT_POWER_LIM = 27;
        public const int SHUNT_POWER = 28;
        public const int INDEX_INPUTS = 29;
        public const int INDEX_OUTPUTS = 30;
    }

    /// <summary>What an analog output channel shows.</summary>
    public static class K3INPUTMUX_SELECTION
    {
        public const int motorFeedbackPosition = 0;
        public const int MasterPosition = 1;
        public const int followerPosition = 2;
        public const int positionError = 3;
        public const int positionCommandCountFreq = 4;
        public const int velocityCommand = 5;
        public const int velocityFeedback = 6;
        public const int velocityError = 7;
        public const int currentCommand = 8;
        public const int currentFeedback = 9;
        public const int UPhaseCurrent = 10;
        public const int VPhaseCurrent = 11;
        public const int WPhaseCurrent = 12;
        public const int commutationAngle = 13;
        public const int mechanicalAngle = 14;
        public const int shuntPowerLimitRatio = 15;
        public const int instShuntPower = 16;
        public const int driveUtilization = 17;
        public const int absoluteRotations = 18;
        public const int busVoltage = 19;
        public const int velocityCommandOffset = 20;
        public const int currentCommandOffset = 21;
        public const int motorTempVolts = 22;
        public const int analogVelocityCommandInput = 23;
        public const int analogCurrentCommandInput = 24;
    }

    /// <summary>Register addresses of the analog configuration.</summary>
    public static class K3PARAM_ADDRESS
    {
        public const int velocityScale = 7700;
        public const int currentScale = 7701;
        public const int velCmdOffset = 7702;
        public const int curCmdOffset = 7703;
        public const int outputChannel1 = 7704;
        public const int outputMux1Scale = 7705;
        public const int outputChannel2 = 7706;
        public const int outputMux2Scale = 7707;
    }

    /// <summary>Monitor registers that the analog page shows.</summary>
    public static class K3MONITOR_ADDRESS
    {
        public const int velocityLoopCmd = 8000;
    }

    /// <summary>How a row of a page is edited.</summary>
    public static class K3PageCtrlType
    {
        public const int K3NullCtrl = 0;
        public const int K3NumericUpDownCtrl = 1;
        public const int K3CoboBoxCtrl = 2;
    }

    /// <summary>Kinds of list rows.</summary>
    public static class K3ControlType
    {
        public const int GROUP = 3;
    }

    /// <summary>Off and on values of the motor's flags.</summary>
    public static class BooleanControlType
    {
        public const int INTEGRAL_OFF = 0;
        public const int INTEGRAL_ON = 1;
        public const int STHERM_OFF = 0;
        public const int STHERM_ON = 1;
        public const int SW_OFF = 0;
        public const int SW_ON = 1;
    }

    /// <summary>Result of a register write.</summary>
    public static class CommDataStatus
    {
        public const int CommDataStatusSuccess = 0;
    }

    /// <summary>Result of a drive access call.</summary>
    public static class RADrvAPIError
    {
        public const int RADRV_ERR_NO_ERROR = 0;
    }

    /// <summary>Bits of the drive status.</summary>
    public static class ANALOG_DRIVE_STATUS
    {
        public const int bitDriveEnable = 0;
        public const int bitDriveFault = 1;
    }

    /// <summary>Bits of the velocity loop status.</summary>
    public static class VEL_LOOP_STATUS
    {
        public const int bitAtVelCmd = 0;
    }

    /// <summary>Bits of the current loop status.</summary>
    public static class CUR_LOOP_STATUS
    {
        public const int bitAtCurCmd = 0;
    }

    /// <summary>Motor encoder types.</summary>
    public static class EncoderType
    {
        public const int KFB_INC = 0;
        public const int KFB_SA35 = 1;
    }

    /// <summary>Motor commutation types.</summary>
    public static class CommutationType
    {
        public const int SINUSOIDAL = 0;
    }

    /// <summary>How the motor finds its commutation angle at start.</summary>
    public static class StartupType
    {
        public const int HALL = 0;
        public const int SERIAL = 1;
    }

    /// <summary>Rotary or linear motor (MotorObject.MotorType).</summary>
    public static class MotorTypeFlag
    {
        public const int ROTARY_TYPE = 0;
        public const int LINEAR_TYPE = 1;
    }

    /// <summary>Custom or standard motor.</summary>
    public static class MotorFlagType
    {
        public const int CUSTOM_M = 0;
        public const int STANDARD_M = 1;
    }

    /// <summary>Indexing commands.</summary>
    public static class EnumIndexFunc
    {
        public const int IndexFuncStartIndexing = 1;
        public const int IndexFuncStartHoming = 2;
        public const int IndexFuncAbortMoving = 3;
    }

    /// <summary>Servo enable commands.</summary>
    public static class EnumServoFunc
    {
        public const int ServoStateDisable = 0;
        public const int ServoStateEnable = 1;
    }

    /// <summary>Polling of the drive's task status: the wait between reads (ms) and the number of reads.</summary>
    public static class TimeHelper
    {
        public const int SLEEP_TIME_FOR_READ_TASK = 100;
        public const int TIME_OUT_TIMES = 50;
    }

    /// <summary>Wait after a reset of the drive (ms).</summary>
    public static class DataHelper
    {
        public const int SLEEPTIME_AFTER_RESET = 3000;
    }

}
