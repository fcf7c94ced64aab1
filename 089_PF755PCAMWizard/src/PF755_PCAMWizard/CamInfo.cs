/*
 * Presents one cam, main or aux as chosen by the CamReference, through properties that forward to
 * the matching members of the shared AllCamInfo. Cached types and end point therefore live in
 * AllCamInfo and are shared by every CamInfo for the same cam. LoadPointValues reads point zero
 * and the cam's point pairs straight from the wizard's cached parameters. When the drive's end
 * point parameter changes, the handler clears the cached end point and raises this object's own
 * end point event.
 */
using System;
using System.Collections.Generic;
using RADrvWizardControls;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace PF755_PCAMWizard
{
    public class CamInfo
    {
        private PF755_PCAMWizard m_Wizard;
        private CamReference m_CamRef;
        private AllCamInfo m_AllCamInfo;
        private CamCalculator m_CamCalculator;

        /// <summary>
        /// Holds information about the main cam or aux cam (based on the val of camRef)
        /// </summary>
        /// <param name="camRef">Referebce to the main or aux cam</param>
        /// <param name="info">object holding</param>
        public CamInfo(CamReference camRef, AllCamInfo info, PF755_PCAMWizard wizard)
        {
            // m_CamRef and m_AllCamInfo must be set before the subscription below, because
            // EndPointParam reads both of them to choose the main or aux end point parameter.
            m_CamRef = camRef;
            m_AllCamInfo = info;
            m_Wizard = wizard;
            m_CamCalculator = new CamCalculator();

            // Register to the end point value change to notify the calling form
            m_Wizard.GetCachedParameter(BaseParameter.DontCare, EndPointParam).ParameterValueChangeEvent += new ParameterValueEventHandler(CamInfo_EndPointValueChangeEvent);
        }

        /// <summary>
        /// Reads and writes go to the shared AllCamInfo cache, so a value set here is seen by any
        /// other CamInfo for the same cam.
        /// </summary>
        public int CamTypes
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainTypes;
                else            
                    return m_AllCamInfo.AuxTypes;
            }
            set
            {
                if (MainCam)
                    m_AllCamInfo.MainTypes = value;
                else
                    m_AllCamInfo.AuxTypes = value;                
            }
        }

        public bool MainCam
        {
            // Any CamReference other than Main is treated as the aux cam by every property here.
            get{ return m_CamRef == CamReference.Main; }
        }

        public int EndPoint
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainEndPoint;
                else
                    return m_AllCamInfo.AuxEndPoint;
            }
            set
            {
                if (MainCam)
                    m_AllCamInfo.MainEndPoint = value;
                else
                    m_AllCamInfo.AuxEndPoint = value;
                
            }
        }

        public int FirstPointParam
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainFirstPointParam;
                else
                    return m_AllCamInfo.AuxFirstPointParam;
            }
        }

        public int LastPointParam
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainLastPointParam;
                else
                    return m_AllCamInfo.AuxLastPointParam;
            }
        }

        public int CamTypeParam
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainTypeParam;
                else
                    return m_AllCamInfo.AuxTypeParam;
            }
        }

        public int EndPointParam
        {
            get
            {
                if (MainCam)
                    return m_AllCamInfo.MainEndPointParam;
                else
                    return m_AllCamInfo.AuxEndPointParam;
            }
        }

        /// <summary>
        /// Get the cam points values
        /// </summary>
        public List<PointF> LoadPointValues()
        {
            CachedParameter tempCachedParam;
            PointF tempPoint = new PointF();

            List<PointF> points = new List<PointF>();

            // Add the zero point to the list
            tempCachedParam = m_Wizard.GetCachedParameter(BaseParameter.DontCare, m_AllCamInfo.PointZeroXParam);
            tempPoint.X = (float)Convert.ToDouble(tempCachedParam.DriveEngineeringValue);
            tempCachedParam = m_Wizard.GetCachedParameter(BaseParameter.DontCare, m_AllCamInfo.PointZeroYParam);
            tempPoint.Y = (float)Convert.ToDouble(tempCachedParam.DriveEngineeringValue);
            // PointF is a struct, so Add stores a copy, and reusing tempPoint below leaves earlier
            // entries unchanged.
            points.Add(tempPoint);

            // Add the rest of the points to the list
            for (int i = FirstPointParam; i < LastPointParam; i += 2)
            {
                // Each step reads X from parameter i and Y from i+1. For the main cam, i runs
                // 1409, 1411 and so on up to 1437, giving 15 pairs, so the list holds 16 points
                // with point zero first. EndPoint does not limit how many pairs are read.
                tempCachedParam = m_Wizard.GetCachedParameter(BaseParameter.DontCare, i);
                tempPoint.X = (float)Convert.ToDouble(tempCachedParam.DriveEngineeringValue);

                tempCachedParam = m_Wizard.GetCachedParameter(BaseParameter.DontCare, i+1);
                tempPoint.Y = (float)Convert.ToDouble(tempCachedParam.DriveEngineeringValue);
                points.Add(tempPoint);
            }

            // Return the points
            return points;
        }

        private void CamInfo_EndPointValueChangeEvent(object sender, EventArgs e)
        {
            // The EndPoint setter writes -1 into MainEndPoint or AuxEndPoint, so the next EndPoint
            // get parses the drive parameter again.
            EndPoint = -1; // Update the end point
            RaiseEndPointValueChangeEvent();
        }

        public delegate void EndPointValueChangeEventHandler(object obj, EventArgs e);
        public event EndPointValueChangeEventHandler OnEndPointValueChangeEvent;
        public void RaiseEndPointValueChangeEvent()
        {
            // With no subscribers this does nothing; this event is independent of the AllCamInfo
            // event of the same name.
            if (OnEndPointValueChangeEvent != null)
                OnEndPointValueChangeEvent(this, new EventArgs());
        }
    }
}
