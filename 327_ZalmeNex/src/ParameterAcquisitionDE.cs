/*
 * Implements the parameter-acquisition interface by forwarding each call to the owning
 * AcquisitionUpdateDE, which keeps the pending and active parameter lists and the polling timer.
 * Return codes pass through unchanged, so StartUpdates while already running returns 0 without
 * effect, and GetUpdate includes IDs queued while stopped.
 */
using System.Collections.Generic;
using ZenmeTro;
#pragma warning disable 1591
namespace ZalmeNex
{
    public class ParameterAcquisitionDE : ZenmeTro.IParametersAcquisition
    {

        #region Other Variables..
        internal ParameterAcquisitionDE(AcquisitionUpdateDE actUpdateDE)
        {
            m_AcqUpdateDE =
                actUpdateDE;
        }

        protected internal List<ParameterID> m_UpdatingParameters = new List<ParameterID>();

        public int StartUpdates(int UpdateRate, ZenmeTro.UpdatePriority Priority)
        {
            return m_AcqUpdateDE.StartParameterUpdates(UpdateRate, Priority);
        }

        public int StopUpdates()
        {
            return m_AcqUpdateDE.StopParameterUpdates();
        }

        public int AddUpdate(List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDE.AddParameterUpdates(ParameterIDs);
        }

        public int RemoveUpdate(List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDE.RemoveParameterUpdates(ParameterIDs);
        }

        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            return m_AcqUpdateDE.GetParameterUpdates(out ParameterIDs);
        }

        private AcquisitionUpdateDE m_AcqUpdateDE;
        #endregion

    }
}
