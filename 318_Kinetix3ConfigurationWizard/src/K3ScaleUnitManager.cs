using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
	/// <summary>
	/// This class provides support for process unit scaling and obtaining the unit scale to be 
	/// displayed on the parameter configuration dialog.
	/// </summary>
	public class K3ScaleUnitManager
	{
        // drive option numbers and values used for unit scaling
        private const int MOTOR_ROTARY            = 0;
        /// <summary>
        /// Drive option number read to choose rotary or linear scaling; only MOTOR_ROTARY (0)
        /// selects rotary, any other value is treated as linear.
        /// </summary>
        private const int MOTOR_TYPE_OPT          = 801;
        /// <summary>
        /// Drive option number holding the display unit system; it must read as one of the three
        /// UNITS_ values below, or metric is used.
        /// </summary>
        private const int UNIT_DIS_OPT            = 958;
        private const int UNITS_METRIC            = 12288;
        private const int UNITS_ENGLISH           = 12544;
        private const int UNITS_USER              = 12800;
        private const int USER_VEL_UNITS_OPT      = 906;
        private const int USER_POS_UNITS_OPT      = 894;
        private const int USER_ACCEL_UNITS_OPT    = 918;
        private const int USER_UNITS_LEN          = 8;
        private const int USER_VEL_SCALING_OPT    = 902;
        private const int USER_POS_SCALING_OPT    = 890;
        private const int USER_ACCEL_SCALING_OPT  = 914;
        private const int USER_SCALING_LEN        = 4;

        private K3ConfigurationWizard   m_wizardForm;
        // motor type
        private  int    m_motorType;
        private  int    m_displayedUnitType;

        /// <summary>
        /// Divisors pair with the scales: with user units a divisor of 100 and a user scale of 4.0
        /// give a scale of 100/4.0 = 25.0.
        /// </summary>
        private  int        m_velDiv;
        private  int        m_aclDiv;
        private  int	    m_posDiv;
		
        // internal v\p\a unit scaling value
        private  string m_velocityUnits;
        private  string m_positionUnits;
        private  string m_accelerationUnits;  
        private  double m_velScale;
        private  double m_posScale;
        private  double m_aclScale;
		

		// retrieve user unit
		private string          m_userVelocityUnits;
		private K3Parameter     m_UserVelUnitParam;
		private string          m_userPositionUnits;
		private K3Parameter     m_UserPosUnitParam;
		private string          m_userAccelerationUnits;
		private K3Parameter     m_UserAclUnitParam;

		private double                  m_userVelScale;
		private K3ParameterStringFloat	m_UserVelScaleParam;
		private double                  m_userPosScale;
		private K3ParameterStringFloat	m_UserPosScaleParam;
		private double                  m_userAclScale;
		private K3ParameterStringFloat	m_UserAclScaleParam;

        public int MotorType
        {
            get{ return m_motorType; }
        }

        public int DisplayType
        {
            get{ return m_displayedUnitType; }
        }

        public int VelocityDiv
        {
            get{ return m_velDiv; }
        }

        public int AccelerationDiv
        {
            get{ return m_aclDiv; }
        }

        public int PositionDiv
        {
            get{ return m_posDiv; }
        }

        public string VelUnit
        {
            get{ return m_velocityUnits; }
        }

        public string PosUnit
        {
            get{ return m_positionUnits; }
        }

        public string AclUnit
        {
            get{ return m_accelerationUnits; }
        }

        public double VelScale
        {
            get{ return m_velScale; }
        }

        public double PosScale
        {
            get{ return m_posScale; }
        }

        public double AclScale
        {
            get{ return m_aclScale; } 
        }

        public K3ScaleUnitManager(K3ConfigurationWizard form)
        {
            m_wizardForm = form;

            InitK3ScaleUnitManger();
        }

        /// <summary>
        /// Rotary motor
        /// </summary>
        private void ProcRotaryUnitScale()
        {
            switch( m_displayedUnitType )
            {
                case UNITS_METRIC:
                case UNITS_ENGLISH:
                    m_velocityUnits		= My.Resources.Resources.RPM;
                    m_positionUnits		= My.Resources.Resources.Counts;
                    m_accelerationUnits	= My.Resources.Resources.RevsPerSec2;
                    m_aclDiv		= 100;
		
                    m_velDiv		= 1;
                    m_posDiv		= 1;

                    m_velScale	= 1.0;
                    m_posScale	= 1.0;
                    m_aclScale	= 1.0;
                    break;
                case UNITS_USER:
                    m_velocityUnits		= m_userVelocityUnits;
                    m_positionUnits		= m_userPositionUnits;
                    m_accelerationUnits	= m_userAccelerationUnits;
			
                    m_aclDiv		= 100;
			
                    m_velDiv		= 100;
                    m_posDiv		= 100;

                    // The user scale is never zero or negative here, because GetUserDefinedUnit
                    // and the UpdateUser methods replace or reject values <= 0, so this division
                    // cannot yield infinity.
                    m_velScale	= (double)m_velDiv/m_userVelScale;
                    m_posScale	= (double)m_posDiv/m_userPosScale;
                    m_aclScale	= (double)m_aclDiv/m_userAclScale;
                    break;
            }
        }

        /// <summary>
        /// Linear actuator
        /// </summary>
        private void ProcLinearUnitScale()
        {
            switch( m_displayedUnitType )
            {
                case UNITS_METRIC:
                    // set the unit string of p/v/a
                    m_velocityUnits		= My.Resources.Resources.MPerSec;
                    m_positionUnits		= My.Resources.Resources.Counts;
                    m_accelerationUnits	= My.Resources.Resources.MPerSec2;

                    m_posDiv		= 1;
                    m_velDiv		= 1000;
                    m_aclDiv		= 1000;
                    m_velScale	= 1.0;
                    m_posScale	= 1.0;
                    m_aclScale	= 1.0;
                    break;
                case UNITS_ENGLISH:
                    // set the unit string of p/v/a
                    m_velocityUnits		= My.Resources.Resources.InPerSec;
                    m_positionUnits		= My.Resources.Resources.Counts;
                    m_accelerationUnits = My.Resources.Resources.InPerSec2;

                    m_velDiv		= 1000;
                    m_aclDiv		= 1000;
                    m_posDiv		= 1;

                    // we need a value of 0.0254m/s conversion between in/s and m/s
                    // and 0.0254m/s2 for in/s2
                    m_velScale	= 39.37;
                    m_posScale	= 1.0;
                    m_aclScale	= 39.37;
                    break;
                case UNITS_USER:
                    // set the unit string of p/v/a
                    m_velocityUnits		= m_userVelocityUnits;
                    m_positionUnits		= m_userPositionUnits;
                    m_accelerationUnits	= m_userAccelerationUnits;

                    m_aclDiv		= 100;
                    m_velDiv		= 100;
                    m_posDiv		= 100;

                    m_velScale	= (double)m_velDiv/(double)m_userVelScale;
                    m_posScale	= (double)m_posDiv/(double)m_userPosScale;
                    m_aclScale	= (double)m_aclDiv/(double)m_userAclScale;
                    break;
            }
        }

        private void ProcessUnitScale()
        {
            // check the motor type
            if ( MOTOR_ROTARY == m_motorType )
                ProcRotaryUnitScale();
            else
                ProcLinearUnitScale();
        }

		/// <summary>
		/// Reads the user unit names and scales from the drive. If any read or parse throws, all
		/// three scales fall back to 1.0, but unit strings already read keep their values and the
		/// others stay null.
		/// </summary>
		private void GetUserDefinedUnit()
		{
			try
			{
				// velocity unit: option 906, length 8
				m_UserVelUnitParam		= new K3Parameter( m_wizardForm.DeviceAccessObj );
				m_UserVelUnitParam.ProcessReadStrParam( USER_VEL_UNITS_OPT, USER_UNITS_LEN, ref m_userVelocityUnits );
			
				// position unit: option 894, length 8
				m_UserPosUnitParam		= new K3Parameter( m_wizardForm.DeviceAccessObj );
				m_UserPosUnitParam.ProcessReadStrParam( USER_POS_UNITS_OPT, USER_UNITS_LEN, ref m_userPositionUnits );

				// acceleration unit: option 918, length 8
				m_UserAclUnitParam		= new K3Parameter( m_wizardForm.DeviceAccessObj );
				m_UserAclUnitParam.ProcessReadStrParam( USER_ACCEL_UNITS_OPT, USER_UNITS_LEN, ref m_userAccelerationUnits );

				// Placeholder list item that the scale parameter objects require; it is shared by
				// all three reads.
				K3ListViewItem temp = new K3ListViewItem( 0, "", "", false );
				string scaleText = "";
				// velocity scale
				m_UserVelScaleParam		= new K3ParameterStringFloat( m_wizardForm.DeviceAccessObj, USER_VEL_SCALING_OPT, USER_SCALING_LEN, ParamAccessType.Write, ref temp, ParamUnitType.PositionUnit );
				m_UserVelScaleParam.ProcessReadFloatStr( ref scaleText );
				// float.Parse uses the current culture, so a drive string with a decimal point may
				// fail under a comma-decimal culture and send control to the catch block.
				m_userVelScale	= float.Parse( scaleText );
				// A zero or negative scale would make the user-unit division invalid, so it is
				// replaced by 1.0.
				if ( m_userVelScale <= 0.0 )
					m_userVelScale	= 1.0;
				
				// position scale
				m_UserPosScaleParam		= new K3ParameterStringFloat( m_wizardForm.DeviceAccessObj, USER_POS_SCALING_OPT, USER_SCALING_LEN, ParamAccessType.Write, ref temp, ParamUnitType.PositionUnit );
				m_UserPosScaleParam.ProcessReadFloatStr( ref scaleText );
				m_userPosScale	= float.Parse( scaleText );
				if ( m_userPosScale <= 0.0 )
					m_userPosScale	= 1.0;

				// acceleration scale
				m_UserAclScaleParam		= new K3ParameterStringFloat( m_wizardForm.DeviceAccessObj, USER_ACCEL_SCALING_OPT, USER_SCALING_LEN, ParamAccessType.Write, ref temp, ParamUnitType.PositionUnit );
				m_UserAclScaleParam.ProcessReadFloatStr( ref scaleText );
				m_userAclScale	= float.Parse( scaleText );
				if ( m_userAclScale <= 0.0 )
					m_userAclScale	= 1.0;
			}
			catch
			{
				m_userVelScale	= 1.0;
				m_userPosScale	= 1.0;
				m_userAclScale	= 1.0;
				return;
			}
		}

        private void InitK3ScaleUnitManger()
        {
            int motorType;
            m_wizardForm.DeviceAccessObj.GetParameterValue( 0, MOTOR_TYPE_OPT, out motorType);
            m_motorType = motorType;

            int displayedUnitType;
            m_wizardForm.DeviceAccessObj.GetParameterValue( 0, UNIT_DIS_OPT, out displayedUnitType );
            // An unrecognised display value from the drive falls back to metric so that one of the
            // switch cases always runs and the units are set.
            if (displayedUnitType != UNITS_USER &&
                displayedUnitType != UNITS_ENGLISH &&
                displayedUnitType != UNITS_METRIC )
                displayedUnitType 	= UNITS_METRIC;
            m_displayedUnitType = displayedUnitType;

            // retrieve user defined unit first to gurantee it works
            GetUserDefinedUnit();

            // Must run after GetUserDefinedUnit, because the UNITS_USER branch copies the user
            // strings and divides by the user scales.
            ProcessUnitScale();
        }

		/// <summary>
		/// Call by first page when window is activited.
		/// and also when motor type is changed
		/// </summary>
		public void RefreshMotorType()
		{
			int motorType;
			m_wizardForm.DeviceAccessObj.GetParameterValue( 0, MOTOR_TYPE_OPT, out motorType );

			// if motor type has been changed user might change it in the other wizard
			// first value of wizard controller decides which page this page is processing on
			// So we need to refresh the unit scales
			if ( m_motorType != motorType )
			{
				m_motorType = motorType;

				// refresh scale customization
				ProcessUnitScale();

				// calling K3ConfigurationWizard::UpdateParamUnitScale()
				// to update the parameters
				m_wizardForm.UpdateParamUnitScale();
			}
		}

		public void UpdateUserVelocityUnits( string unit )
		{
			m_userVelocityUnits	= unit;

			// if current display type is custom type we need to notify
			if ( UNITS_USER == m_displayedUnitType )
			{
				// first get into the velocity units
				m_velocityUnits		= unit;	
				
				// notify the configuration wizard to update parameters unit
				m_wizardForm.UpdateParamUnit( ParamUnitType.VelocityUnit, unit );
			}
		}

		/// <summary>
		/// Parses with the current culture; text that cannot be parsed, or a value &lt;= 0, leaves
		/// the previous scale unchanged.
		/// </summary>
		public void UpdateUserVelocityScale( string scale )
		{
			double newScale;
			try
			{
				newScale		= System.Convert.ToDouble(scale);
			}
			catch
			{
				// the string can not be converted into a double
				return;
			}

			// fail to retrieve the user defined scale or just a little trase
			// we decide to ignore the scale change
			if ( newScale <= 0.0 )
				return;
			m_userVelScale		= newScale;

			// when users unit scale change, no matter what
			// we should re-process this data member
			ProcessUnitScale();

			// The wizard is refreshed only when user units are shown, since other unit systems do
			// not depend on the user scale.
			if ( UNITS_USER == m_displayedUnitType )
				// this will re-scale all parameter in this page by notify it
				m_wizardForm.UpdateParamUnitScale();
		}

		public void UpdateUserPositionUnits( string unit )
		{
			m_userPositionUnits	= unit;
			// The user string is always stored, but it replaces the displayed unit only while user
			// units are active.
			if ( UNITS_USER == m_displayedUnitType )
			{
				m_positionUnits	= unit;
				
				m_wizardForm.UpdateParamUnit( ParamUnitType.PositionUnit, unit );
			}
		}

		public void UpdateUserPosScale( string scale )
		{
			double newScale;
			try
			{
				newScale	= System.Convert.ToDouble(scale);
			}
			catch
			{
				// the string can not be converted into a double
				return;
			}

			// fail to retrieve the user defined scale or just a little trase
			// we decide to ignore the scale change
			if ( newScale <= 0.0 )
				return;
			m_userPosScale	= newScale;

			// when users unit scale change, no matter what
			// we should re-process this data member
			ProcessUnitScale();

			if ( UNITS_USER == m_displayedUnitType )
				m_wizardForm.UpdateParamUnitScale();
		}

		public void  UpdateUserAccelUnits( string unit )
		{
			m_userAccelerationUnits	= unit;
			if ( UNITS_USER == m_displayedUnitType )
			{
				m_accelerationUnits			= unit;
				
				// notify the configuration wizard to update parameters unit
				m_wizardForm.UpdateParamUnit( ParamUnitType.AccelerationUnit, unit );
			}
		}
		public void UpdateUserAccelScale( string scale )
		{
			double newScale;
			try
			{
				newScale	= System.Convert.ToDouble(scale);
			}
			catch
			{
				// the string can not be converted into a double
				return;
			}

			// fail to retrieve the user defined scale or just a little trase
			// we decide to ignore the scale change
			if ( newScale <= 0.0 )
				return;
			m_userAclScale	= newScale;

			// when users unit scale change, no matter what
			// we should re-process this data member
			ProcessUnitScale();

			if ( UNITS_USER == m_displayedUnitType )
				m_wizardForm.UpdateParamUnitScale();
		}

		/// <summary>
		/// Unlike RefreshMotorType, this always rescales and notifies the wizard, even when the
		/// type has not changed.
		/// </summary>
		public void SetMotorType( int motorType )
		{
			m_motorType	= motorType;
			ProcessUnitScale();
			m_wizardForm.UpdateParamUnitScale();
		}
		
		/// <summary>
		/// The value is not checked against the three UNITS_ constants; any other value matches no
		/// switch case and leaves the previous units and scales in place.
		/// </summary>
		public void SetDisplayUnitType( int displayType )
		{
			m_displayedUnitType		= displayType;
			ProcessUnitScale();
			m_wizardForm.UpdateParamUnitScale();
		}

	}

}
