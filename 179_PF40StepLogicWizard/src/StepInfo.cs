/*
 * StepInfo holds one logic step's settings (speed, time, direction, output state, accel number,
 * jump target and error flag) behind get/set properties. StepSpeed clamps the stored speed to the
 * owning wizard's MaxFreq and applies a sign from the direction, so Wizard must be assigned before
 * StepSpeed is read.
 */
#region Using directives


using System;

#endregion

namespace PF40StepLogicWizard
{
	/// <summary>
	/// Summary description for StepInfo.
	/// </summary>
	public class StepInfo
	{
		private enum NextCheck
		{
			UseTime		= 0, // time == 0
			UseLogic1	= 1,
			UseLogic2	= 2
		}

		/// <summary>
		/// Indexed by m_Forward+1: forward -1 gives 0, forward 0 gives -1 and forward 1 gives +1;
		/// any other forward value throws IndexOutOfRangeException.
		/// </summary>
		private static readonly int [] m_DirectionLookUp = { 0, -1, 1 };

		protected double m_Speed;
		protected double m_Time;
		protected bool m_bStepError;

		// targets
		protected int m_Forward;
		protected bool m_OutputState;
		protected int m_UseAccelNum;
		
		// special things
		protected int m_JumpTo;
		protected bool m_TimeIndependent;

		protected PF40StepLogicWizard m_Wizard;
		protected double [] m_AccDec_Time = new double[2];

		/// <summary>
		/// Neither constructor sets m_Wizard; assign it through the Wizard property.
		/// </summary>
		public StepInfo(double speed, 
						double time,
						int forward,
						int AccelNum,
						bool OutputState)
		{
			m_Speed = speed;
			m_Time = time;
			m_Forward = forward;
			m_OutputState = OutputState;
			m_UseAccelNum = AccelNum;
		}

		/// <summary>
		/// Constructor: for the case where values are dependent upon a subsequence step
		/// </summary>
		public StepInfo(double speed, 
						DateTime myDateTime)
		{
			// Only speed is set here; all other fields keep their defaults, including m_Forward =
			// 0.
			m_Speed = speed;
		}

		#region Property methods

		public double StepSpeed
		{
			get 
			{
				// limit if necessary
				return (m_Speed < m_Wizard.MaxFreq ? m_Speed : m_Wizard.MaxFreq) * m_DirectionLookUp[m_Forward+1];
			}
			set
			{
				// Only the magnitude is stored; the getter supplies the sign.
				m_Speed = Math.Abs(value);
			}
		}

		public double StepTime
		{
			get 
			{
				return m_Time; 
			}
			set 
			{
				m_Time = value; 
			}
		}


		public double[] StepAccDecTime
		{
			get 
			{
				return m_AccDec_Time; 
			}
			set 
			{
				m_AccDec_Time = value; 
			}
		}

		public int StepForward
		{
			get 
			{
				return m_Forward;
			}
			set 
			{
				m_Forward = value;
			}
		}

		public bool TimeIndependent
		{
			get 
			{
				return m_TimeIndependent;
			}
			set 
			{
				m_TimeIndependent = value;
			}
		}

		public bool IsStepOutputState
		{ 
			get 
			{
				return m_OutputState;
			}
			set 
			{
				m_OutputState = value;
			}
		}

		public int AccelNumber
		{ 
			get 
			{
				return m_UseAccelNum;
			}
			set 
			{
				m_UseAccelNum = value;
			}
		}

		public int JumpTo
		{
			get 
			{
				return m_JumpTo;
			}
			set 
			{
				m_JumpTo = value;
			}
		}


		public bool StepError
		{ 
			get 
			{
				return m_bStepError;
			}
			set 
			{
				m_bStepError = value;
			}
		}

		public PF40StepLogicWizard Wizard
		{
			get 
			{
				return m_Wizard;
			}
			set 
			{
				m_Wizard = value;
			}
		}
		#endregion
	}
}
