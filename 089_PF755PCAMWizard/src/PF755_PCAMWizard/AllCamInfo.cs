/*
 * Caches drive parameter values for both cams behind lazily read properties, and hands out the
 * parameter numbers so CamInfo can address main or aux values. Each cached field starts at a
 * sentinel, and its getter reads the parameter through m_Wizard.GetCachedParameter only while the
 * sentinel holds. The getter then parses the text and falls back to a fixed value if parsing
 * fails. Slope caches are cleared by the drive parameters' change events, while the end point
 * caches are cleared by CamInfo writing -1 through the setters. Listeners learn of changes through
 * the slope, end point, point zero and aux cam events.
 */
using System;
using RADrvWizardControls;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace PF755_PCAMWizard
{
    public class AllCamInfo
    {
        // Members
        protected PF755_PCAMWizard m_Wizard;

        /// <summary>
        /// -1.0 means not yet read: StartSlope and EndSlope read their parameter while the field is
        /// below zero, and AllCamInfo_SlopeChangeEvent writes -1.0 back to force a fresh read.
        /// </summary>
        private double m_StartSlope= -1.0;
        private double m_EndSlope= -1.0;

        private CamCalculator m_CamCalculator;
        /// <summary>
        /// Filled from both point zero parameters on the first PointZero get; once
        /// m_PointZeroInitialized is true, the getter returns this value without reading again.
        /// </summary>
        private PointF m_PointZero;

        private bool m_PointZeroInitialized;

        /// <summary>
        /// -1 means unread; MainTypes reads the parameter's InternalValue while the field is below
        /// zero, and the setter replaces the cached value directly.
        /// </summary>
        private int  m_PCAM_MainTypes = -1;
        /// <summary>
        /// -1 means unread for MainEndPoint; CamInfo stores -1 here through its EndPoint setter
        /// when the drive parameter changes, so the next get parses it again.
        /// </summary>
        private int m_MainEndPoint = -1;

        private int m_PCAM_AuxTypes = -1;
        private int m_AuxEndPoint = -1;

        /// <summary>
        /// The sentinel signs differ by getter: MinPointValue reads while its field is above zero,
        /// so it starts at 1, whereas MaxPointValue reads while its field is below zero, so it
        /// starts at -1.0.
        /// </summary>
        private double m_MinPointValue = 1;
        private double m_MaxPointValue = -1.0;

        /// <summary>
        /// Same pattern as the point limits: MaxFwdSpeed reads while below zero and MaxRevSpeed
        /// reads while above zero.
        /// </summary>
        private double m_MaxFwdSpeed  = -1.0;
        private double m_MaxRevSpeed = 1;

        /// <summary>
        /// Not read from any parameter; it only changes through the UseAuxCam setter.
        /// </summary>
        bool m_useAuxCam = false;

        // Constants
        private const int PCAM_PointZeroXParam = 1407;
        private const int PCAM_PointZeroYParam = 1408;

        private const int PCAM_StartSlopeParam = 1403;
        private const int PCAM_EndSlopeParam = 1404;

        private const int PCAM_MainTypesParam = 1406;
        /// <summary>
        /// Main cam points occupy parameter numbers 1409 to 1438 as X,Y pairs, which
        /// CamInfo.LoadPointValues walks two at a time.
        /// </summary>
        private const int PCAM_MainFirstPointParam = 1409;
        private const int PCAM_MainLastPointParam = 1438;
        private const int PCAM_MainEndPointParam = 1405;

        private const int PCAM_AuxTypesParam = 1440;
        /// <summary>
        /// Aux cam points use the same layout, running from 1441 to 1470.
        /// </summary>
        private const int PCAM_AuxFirstPointParam = 1441;
        private const int PCAM_AuxLastPointParam = 1470;
        private const int PCAM_AuxEndPointParam = 1439;

        private const int PCAM_MaxFwdSpeedParam = 520;
        private const int PCAM_MaxRevSpeedParam = 521;


        // Methods

        /// <summary>
        /// Holds info about the cam functions added by the user
        /// </summary>
        public AllCamInfo(PF755_PCAMWizard wizard)
        {
            m_Wizard = wizard;
            m_CamCalculator = new CamCalculator();

            // Added to keep the cached slope parameters up to date.
            m_Wizard.GetCachedParameter(
                BaseParameter.DontCare,
                PCAM_StartSlopeParam).
                ParameterValueChangeEvent += new ParameterValueEventHandler(AllCamInfo_SlopeChangeEvent);

            // Both slope parameters share one handler, which tells them apart by e.Parameter.
            m_Wizard.GetCachedParameter(
                BaseParameter.DontCare,
                PCAM_EndSlopeParam).
                ParameterValueChangeEvent += new ParameterValueEventHandler(AllCamInfo_SlopeChangeEvent);
        }
     
        public double StartSlope
        {
            get
            {
                // Because of short-circuit evaluation, TryParse runs only while the field is
                // negative, and it writes straight into m_StartSlope. For example, the text "2.5"
                // caches 2.5, and later gets return it without reading. An unparsable text leaves
                // 0.0.
                if ((m_StartSlope < 0.0) && !double.TryParse(m_Wizard.GetCachedParameter( BaseParameter.DontCare, PCAM_StartSlopeParam).Value,out m_StartSlope))
                {
                    m_StartSlope = 0.0;
                }
                return m_StartSlope;
            }
        }

        public double EndSlope
        {
            get
            {
                // Works the same way as StartSlope, but for the end slope parameter.
                if ((m_EndSlope < 0.0) && !double.TryParse(m_Wizard.GetCachedParameter(BaseParameter.DontCare, PCAM_EndSlopeParam).Value, out m_EndSlope))
                {
                    m_EndSlope = 0.0;
                }
                return m_EndSlope;
            }
        }

        public PointF PointZero
        {
            get
            {
                string stringPointValue;

                // Both coordinates are read together on the first get, and an unparsable text
                // zeroes only its own coordinate. For example, X "3.5" with an unparsable Y gives
                // (3.5, 0).
                if (!m_PointZeroInitialized)
                {
                    float x, y;

                    stringPointValue = m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_PointZeroXParam).Value;
                    if(!float.TryParse(stringPointValue, out x))
                        x = 0.0f;

                    stringPointValue = m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_PointZeroYParam).Value;
                    if(!float.TryParse(stringPointValue, out y))
                        y = 0.0f;

                    m_PointZero = new PointF(x, y);
                    m_PointZeroInitialized = true;
                }
                return m_PointZero;
            }
            set
            {
                // The setter only changes the in-memory point and notifies listeners; it writes
                // nothing to the point zero parameters.
                m_PointZero = value;
                RaisePointZeroValueChangeEvent();
            }
        }

        public int PointZeroXParam
        {
            get { return AllCamInfo.PCAM_PointZeroXParam; }
        }

        public int PointZeroYParam
        {
            get { return AllCamInfo.PCAM_PointZeroYParam; }
        }
        
        public int MainTypes
        {
            // Cache the parameter value since changing the main parameter will updateall parameters.
           
            get 
            {
                if(m_PCAM_MainTypes < 0)
                    m_PCAM_MainTypes = m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_MainTypesParam).InternalValue;
                return m_PCAM_MainTypes;
            }
            set { m_PCAM_MainTypes = value; }
        }

        public int MainTypeParam
        {
            get { return AllCamInfo.PCAM_MainTypesParam; }
        }
        public int MainFirstPointParam
        {
            get { return AllCamInfo.PCAM_MainFirstPointParam; }
        }

        public int MainLastPointParam
        {
            get { return AllCamInfo.PCAM_MainLastPointParam; }
        }

        public int MainEndPoint
        {
            // Parses the text Value of the main end point parameter while the field is negative. A
            // failed parse leaves 0, and that 0 is cached because it is no longer below zero.
            get
            {
                // If we've not got the value before, read it
                if ((m_MainEndPoint < 0) && !int.TryParse(m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_MainEndPointParam).Value, out m_MainEndPoint))
                {
                    m_MainEndPoint = 0;
                }
                return m_MainEndPoint;
            }
            set { m_MainEndPoint = value; }
        }

        public int MainEndPointParam
        {
            get { return AllCamInfo.PCAM_MainEndPointParam; }
        }

        public int AuxTypes
        {
            // Cache the parameter value since changing the main parameter will updateall parameters.
           
            get 
            {
                // Works like MainTypes, but for the aux types parameter.
                if(m_PCAM_AuxTypes < 0)
                    m_PCAM_AuxTypes = m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_AuxTypesParam).InternalValue;
                return m_PCAM_AuxTypes;
            }
            set { m_PCAM_AuxTypes = value; }
        }

        public int AuxTypeParam
        {
            get { return AllCamInfo.PCAM_AuxTypesParam; }
        }

        public int AuxFirstPointParam
        {
            get { return AllCamInfo.PCAM_AuxFirstPointParam; }
        }

        public int AuxLastPointParam
        {
            get { return AllCamInfo.PCAM_AuxLastPointParam; }
        }

        public int AuxEndPoint
        {
            get
            {
                // Works like MainEndPoint, but for the aux end point parameter.
                if((m_AuxEndPoint < 0) && !int.TryParse(m_Wizard.GetCachedParameter(
                        BaseParameter.DontCare,
                        PCAM_AuxEndPointParam).Value, out m_AuxEndPoint))
                {
                    m_AuxEndPoint = 0;
                }
                return m_AuxEndPoint;
            }
            set { m_AuxEndPoint = value; }
        }

        public int AuxEndPointParam
        {
            get { return AllCamInfo.PCAM_AuxEndPointParam; }
        }

        public double MinPointValue
        {
            get
            {
                // The limit comes from the engineering minimum of the first main point parameter,
                // not from its value, whatever UseAuxCam is set to. A failed parse gives
                // -220000000.0.
                if ((m_MinPointValue > 0.0) && !double.TryParse(m_Wizard.GetCachedParameter(BaseParameter.DontCare, PCAM_MainFirstPointParam).piEng.strEngMinValue, out m_MinPointValue))
                {
                    m_MinPointValue = -220000000.0;
                }
                return m_MinPointValue;
            }
        }

        public double MaxPointValue
        {
            get 
            {
                // The limit comes from the engineering maximum of the same first main point
                // parameter; a failed parse gives 220000000.0.
                if ((m_MaxPointValue < 0.0) && !double.TryParse(m_Wizard.GetCachedParameter(BaseParameter.DontCare, PCAM_MainFirstPointParam).piEng.strEngMaxValue, out m_MaxPointValue))
                {
                    m_MaxPointValue = 220000000.0;
                }
                return m_MaxPointValue; 
            }
        }

        public double MaxFwdSpeed
        {
            get 
            {
                // Parses the engineering value of parameter 520; a failed parse gives 39000.0.
                if ((m_MaxFwdSpeed < 0.0) && !double.TryParse(m_Wizard.GetCachedParameter(BaseParameter.DontCare, PCAM_MaxFwdSpeedParam).piEng.strEngValue, out m_MaxFwdSpeed))
                {
                    m_MaxFwdSpeed = 39000.0;
                }
                return m_MaxFwdSpeed; 
            }
        }

        public double MaxRevSpeed
        {
            get 
            {
                // Parses the engineering value of parameter 521 while the field is above zero; a
                // failed parse gives -39000.0.
                if ((m_MaxRevSpeed > 0.0) && !double.TryParse(m_Wizard.GetCachedParameter(BaseParameter.DontCare, PCAM_MaxRevSpeedParam).piEng.strEngValue, out m_MaxRevSpeed))
                {
                    m_MaxRevSpeed = -39000.0;
                }
                return m_MaxRevSpeed; 
            }
        }

        public bool UseAuxCam
        {
            get { return m_useAuxCam; }
            set 
            { 
                // The event is raised on every assignment, including one that does not change the
                // value.
                m_useAuxCam = value;
                RaiseUseAuxCamChangeEvent();
            }
        }

        public delegate void UseAuxCamChangeEventHandler(object obj, EventArgs e);
        public event UseAuxCamChangeEventHandler OnUseAuxCamChangeEvent;
        public void RaiseUseAuxCamChangeEvent()
        {
            // With no subscribers this does nothing; each subscriber receives this object and a
            // new EventArgs.
            if (OnUseAuxCamChangeEvent != null)
                OnUseAuxCamChangeEvent(this, new EventArgs());
        }

        private void AllCamInfo_SlopeChangeEvent(object sender, ParameterValueEventArgs e)
        {
            // Only the matching slope is cleared, so the next get of that property reads the
            // parameter again. The slope event is raised in every case.
            if (e.Parameter == PCAM_StartSlopeParam)
                m_StartSlope = -1.0;
            else if (e.Parameter == PCAM_EndSlopeParam)
                m_EndSlope = -1.0;

            RaiseSlopeValueChangeEvent();
        }

        public delegate void SlopeValueChangeEventHandler(object obj, EventArgs e);
        public event SlopeValueChangeEventHandler OnSlopeValueChangeEvent;
        /// <summary>
        /// Notify anyone interested that a value in this class has changed.
        /// </summary>
        public void RaiseSlopeValueChangeEvent()
        {
            if (OnSlopeValueChangeEvent != null)
                OnSlopeValueChangeEvent(this, new EventArgs());
        }

        public delegate void EndPointValueChangeEventHandler(object obj, EventArgs e);
        public event EndPointValueChangeEventHandler OnEndPointValueChangeEvent;
        /// <summary>
        /// Notify anyone interested that a value in this class has changed.
        /// </summary>
        public void RaiseEndPointValueChangeEvent()
        {
            // This event is separate from CamInfo's event of the same name, so subscribing to one
            // does not deliver the other.
            if (OnEndPointValueChangeEvent != null)
                OnEndPointValueChangeEvent(this, new EventArgs());
        }

        public delegate void PointZeroValueChangeEventHandler(object obj, EventArgs e);
        public event PointZeroValueChangeEventHandler OnPointZeroValueChangeEvent;
        /// <summary>
        /// Notify anyone interested that a value in this class has changed.
        /// </summary>
        public void RaisePointZeroValueChangeEvent()
        {
            if (OnPointZeroValueChangeEvent != null)
                OnPointZeroValueChangeEvent(this, new EventArgs());
        }
    }
}
