/*
 * Works out the unit labels, display divisors and scale factors used to show velocity, position
 * and acceleration, based on the drive's motor type and its selected display unit. The constructor
 * reads both settings through the wizard form's DeviceAccessObj, replaces an unknown display code
 * with the machine-position one, and reads the user unit strings and scale floats from drive
 * parameters. It then computes the results. ProcessUnitScale picks the rotary or linear routine,
 * and that routine overwrites the fields behind the read-only properties. SetMotorType reruns only
 * that step, without reading the drive again.
 */
using System;
using System.Text;
using RADrvWizardControls;
using ZenmeTro;

namespace Kinetix3_Setup_Wizard
{

    /// <summary>
    /// 単位ITEMとScale値の計算他
    /// </summary>
    public class K3ScaleUnitManager
    {
        /// <summary>
        /// This is the parameter group passed to every GetParameterValue call, and the return code
        /// treated as success.
        /// </summary>
        const int MotionParamGroup = 0;
        const int ParamAccessOk = 0;

        /// <summary>
        /// These are the display unit codes accepted from the drive; InitK3ScaleUnitManger replaces
        /// any other value with DisplayUnitMachinePos.
        /// </summary>
        const int DisplayUnitMachinePos = 0x3000;
        const int DisplayUnitMotorRev = 0x3100;
        const int DisplayUnitUser = 0x3200;

        /// <summary>
        /// Supplies DeviceAccessObj; it must be ready before construction, because the constructor
        /// reads from the drive.
        /// </summary>
        K3StartupWizard m_wizardForm;

        /// <summary>
        /// Zero selects the rotary routine; any other value is handled as linear.
        /// </summary>
        int m_motorType;
        int m_displayedUnitType;

        int m_velDiv;
        int m_aclDiv;
        int m_posDiv;

        string m_velocityUnits;
        string m_positionUnits;
        string m_accelerationUnits;

        double m_velScale;
        double m_posScale;
        double m_aclScale;

        /// <summary>
        /// The user labels and scales are read from the drive once, at construction.
        /// GetUserDefinedUnit forces each scale to 1.0 when it is not positive or cannot be read,
        /// so the user branches never divide by zero.
        /// </summary>
        string m_userVelocityUnits;
        string m_userPositionUnits;
        string m_userAccelerationUnits;

        double m_userVelScale;
        double m_userPosScale;
        double m_userAclScale;

        public int MotorType
        {
            get { return m_motorType; }
        }
        public int DisplayType
        {
            get { return m_displayedUnitType; }
        }
        public int VelocityDiv
        {
            get { return m_velDiv; }
        }
        public int AccelerationDiv
        {
            get { return m_aclDiv; }
        }
        public int PositionDiv
        {
            get { return m_posDiv; }
        }
        public string VelUnit
        {
            get { return m_velocityUnits; }
        }
        public string PosUnit
        {
            get { return m_positionUnits; }
        }
        public string AclUnit
        {
            get { return m_accelerationUnits; }
        }
        public double VelScale
        {
            get { return m_velScale; }
        }
        public double PosScale
        {
            get { return m_posScale; }
        }
        public double AclScale
        {
            get { return m_aclScale; }
        }

        //===============================================
        public K3ScaleUnitManager(K3StartupWizard form)
        {
            m_wizardForm = form;

            InitK3ScaleUnitManger();
        }

        #region//Procedure for Rotary type motor
        void ProcRotaryUnitScale()
        {
            // The machine-position and motor-revolution codes give the same rotary labels with a
            // scale of 1; only the user code uses the drive's user scales.
            switch (m_displayedUnitType)
            {
                case DisplayUnitMachinePos:
                case DisplayUnitMotorRev:
                    m_velocityUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.RPMText;
                    m_positionUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.Counts;
                    m_accelerationUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.RevsPerSec2;//[Rev]->[Rev/s^2]

                    m_aclDiv = 100;
                    m_velDiv = 1;
                    m_posDiv = 1;

                    m_velScale = 1;
                    m_posScale = 1;
                    m_aclScale = 1;
                    break;
                case DisplayUnitUser:
                    m_velocityUnits = m_userVelocityUnits;
                    m_positionUnits = m_userPositionUnits;
                    m_accelerationUnits = m_userAccelerationUnits;

                    m_aclDiv = 100;
                    m_velDiv = 100;
                    m_posDiv = 100;

                    // Each scale is the divisor over the user scale; e.g. a divisor of 100 and a
                    // user scale of 4.0 give 25.0.
                    m_velScale = m_velDiv / m_userVelScale;
                    m_posScale = m_posDiv / m_userPosScale;
                    m_aclScale = m_aclDiv / m_userAclScale;

                    break;
                // An unknown code leaves the previous values unchanged; the constructor prevents
                // this by forcing a known code.
                default:
                    break;
            }
        }
        #endregion

        #region//Procedure for Linear type motor
        void ProcLinearUnitScale()
        {
            switch (m_displayedUnitType)
            {
                case DisplayUnitMachinePos:
                    m_velocityUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.MetersText;//Speed:METER per Sec => [m/s]
                    m_positionUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.Counts;//muCounts => [unit]
                    m_accelerationUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.MPerSec2;//acceleration => [m/s^2]

                    // Position is shown in counts, so it uses a divisor of 1.
                    m_velDiv = 1000;
                    m_aclDiv = 1000;
                    m_posDiv = 1;

                    m_velScale = 1;
                    m_posScale = 1;
                    m_aclScale = 1;
                    break;

                case DisplayUnitMotorRev:
                    m_velocityUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.InchesText;//Speed:INCH per sec => [in/s]
                    m_positionUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.Counts;//muCounts => [unit]
                    m_accelerationUnits = Kinetix3_Setup_Wizard.My.Resources.Resources.InPerSec2;//acceleration => [in/s^2]

                    m_velDiv = 1000;
                    m_aclDiv = 1000;
                    m_posDiv = 1;

                    // Multiplying by 39.37 turns meters into inches, so velocity and acceleration
                    // appear in inch units while position stays in counts.
                    m_velScale = 39.37;
                    m_posScale = 1;
                    m_aclScale = 39.37;
                    break;

                case DisplayUnitUser:
                    m_velocityUnits = m_userVelocityUnits;
                    m_positionUnits = m_userPositionUnits;
                    m_accelerationUnits = m_userAccelerationUnits;

                    m_aclDiv = 100;
                    m_velDiv = 100;
                    m_posDiv = 100;

                    m_velScale = m_velDiv / m_userVelScale;
                    m_posScale = m_posDiv / m_userPosScale;
                    m_aclScale = m_aclDiv / m_userAclScale;

                    break;
                default:
                    break;
            }
        }
        #endregion

        #region//For User defined
        void ProcessUnitScale()
        {
            if (0 == m_motorType)
            {
                ProcRotaryUnitScale();
            }
            else
            {
                ProcLinearUnitScale();
            }
        }

        /// <summary>
        /// Splits the low 16 bits into two bytes and drops any higher bits; e.g. 0x4142 gives a low
        /// byte of 0x42 and a high byte of 0x41.
        /// </summary>
        void ConvertIntToByte(int intValue, out byte lowByte, out byte HighByte)
        {
            lowByte = (byte)intValue;
            HighByte = (byte)(intValue >> 8);
        }

        /// <summary>
        /// Reads addressCount consecutive parameters, two ASCII characters each, and cuts the text
        /// at the first NUL. On the first failed read it returns false and leaves strValue
        /// unchanged.
        /// </summary>
        public bool ProcessReadStrParam(ZenmeTro.DeviceAccess da, int address, int addressCount, ref string strValue)
        {
            byte[] strBuffer = new byte[addressCount * 2];
            int[] intValue = new int[addressCount];

            for (int i = 0; i < addressCount; i++)
            {
                if (da.GetParameterValue(MotionParamGroup, address + i, out intValue[i]) != ParamAccessOk)
                {
                    return false;
                }
                // The high byte goes to the even index, so a parameter value of 0x4142 produces
                // the text "AB".
                ConvertIntToByte(intValue[i], out strBuffer[i * 2 + 1], out strBuffer[i * 2]);
            }

            strValue = System.Text.Encoding.ASCII.GetString(strBuffer);
            int index = strValue.IndexOf("\0");
            if (-1 != index)
            {
                strValue = strValue.Substring(0, index);
            }
            return true;
        }

        /// <summary>
        /// Turns a buffer of hexadecimal digit characters into a float. Each '0'-'9' or 'A'-'F'
        /// byte is replaced in place, in the caller's array, by its digit value, and other bytes
        /// are left as they are. Each pair then makes one byte, with the odd-index digit as the
        /// high nibble; e.g. '3' at index 0 and 'F' at index 1 give 0xF3. BitConverter reads the
        /// four bytes in machine byte order.
        /// </summary>
        float ProcessIEEE574(byte[] byteAay, int length)
        {
            byte[] value = new byte[4];

            for (int i = 0; i < length; i++)
            {
                switch (byteAay[i])
                {
                    case (byte)'0':
                    case (byte)'1':
                    case (byte)'2':
                    case (byte)'3':
                    case (byte)'4':
                    case (byte)'5':
                    case (byte)'6':
                    case (byte)'7':
                    case (byte)'8':
                    case (byte)'9':
                        byteAay[i] -= (byte)'0';
                        break;

                    case (byte)'A':
                    case (byte)'B':
                    case (byte)'C':
                    case (byte)'D':
                    case (byte)'E':
                    case (byte)'F':
                        byteAay[i] -= (byte)('A' - 10);
                        break;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                value[i] = (byte)((byteAay[2 * i + 1] << 4) + byteAay[2 * i]);
            }

            return BitConverter.ToSingle(value, 0);
        }

        bool ProcessReadFloatStr(ZenmeTro.DeviceAccess da,int address, int addressCount, ref string valueStr)
        {
            byte[] floatBuffer = new byte[addressCount * 2];
            int[] intBuffer = new int[addressCount];

            for (int i = 0; i < 4; i++)
            {
                if (da.GetParameterValue(MotionParamGroup, address + i, out intBuffer[i]) != ParamAccessOk)
                {
                    return false;
                }
                // Fills the buffer from the end toward the front, so the parameter at address + 0
                // supplies the last two digits, which become the last of the four float bytes.
                ConvertIntToByte(intBuffer[i], out floatBuffer[addressCount * 2 - 2 - i * 2], out floatBuffer[addressCount * 2 - 1 - i * 2]);
            }

            valueStr = ProcessIEEE574(floatBuffer, addressCount * 2).ToString();

            return true;
        }

        /// <summary>
        /// Reads the three user labels and three user scale floats. Any exception, such as a parse
        /// failure, resets all three scales to 1.0 and keeps whatever labels were already read.
        /// </summary>
        void GetUserDefinedUnit()
        {
            try
            {
                ProcessReadStrParam(m_wizardForm.DeviceAccessObj, 0x038a, 8, ref m_userVelocityUnits);
                ProcessReadStrParam(m_wizardForm.DeviceAccessObj, 0x037e, 8, ref m_userPositionUnits);
                ProcessReadStrParam(m_wizardForm.DeviceAccessObj, 0x0396, 8, ref m_userAccelerationUnits);

                string strTemp = "";
                ProcessReadFloatStr(m_wizardForm.DeviceAccessObj, 0x0386, 4, ref strTemp);
                m_userVelScale = Single.Parse(strTemp);
                // A zero or negative scale becomes 1.0, so the divisions in the user branches give
                // finite results.
                if (m_userVelScale <= 0)
                {
                    m_userVelScale = 1.0;
                }

                ProcessReadFloatStr(m_wizardForm.DeviceAccessObj, 0x037a, 4, ref strTemp);
                m_userPosScale = Single.Parse(strTemp);
                if (m_userPosScale <= 0)
                {
                    m_userPosScale = 1.0;
                }

                ProcessReadFloatStr(m_wizardForm.DeviceAccessObj, 0x0392, 4, ref strTemp);
                m_userAclScale = Single.Parse(strTemp);
                if (m_userAclScale <= 0)
                {
                    m_userAclScale = 1.0;
                }
            }
            catch
            {
                m_userVelScale = 1.0;
                m_userPosScale = 1.0;
                m_userAclScale = 1.0;
            }
        }
        #endregion

        #region//Constructor for Scale unit calculation
        void InitK3ScaleUnitManger()
        {
            m_wizardForm.DeviceAccessObj.GetParameterValue(MotionParamGroup, 0x0321, out m_motorType);
            m_wizardForm.DeviceAccessObj.GetParameterValue(MotionParamGroup, 0x03BE, out m_displayedUnitType);

            // An unrecognised display code falls back to machine-position units, so the scale
            // routines always land on a case.
            if ((DisplayUnitUser != m_displayedUnitType) && (DisplayUnitMotorRev != m_displayedUnitType) && (DisplayUnitMachinePos != m_displayedUnitType))
            {
                m_displayedUnitType = DisplayUnitMachinePos;
            }

            // The user values must be read before ProcessUnitScale, because the user branches
            // divide by them.
            GetUserDefinedUnit();

            ProcessUnitScale();
        }
        #endregion

        #region//Set motor type
        /// <summary>
        /// Recomputes the units for the given motor type, using the display type and user values
        /// read at construction.
        /// </summary>
        public void SetMotorType(int motorType)
        {
            m_motorType = motorType;
            ProcessUnitScale();
        }
        #endregion        
    }
}
