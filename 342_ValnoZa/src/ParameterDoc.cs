/*
 * Tracks which parameter a drawing object shows and that parameter's latest value. The default
 * parameter is shown unless a condition is in use, in which case the condition's display parameter
 * is shown. Setting DefaultParameter clears the cached state and resets update handling.
 * Acquisition updates carrying the default parameter's value refresh the cached value, and
 * condition or display-parameter changes from the base reselect the active parameter. Selecting a
 * new active parameter clears its value, raises Active_ParameterChanged, then recomputes the
 * value, which raises Active_ParameterValueChanged when it differs. State is guarded by
 * lock(this); Monitor locks are reentrant, so the nested setters and updates can take the lock
 * again.
 */
using System;
using System.Collections.Generic;
using ZenmeTro;
using DALMELIO.DrvAPI;

namespace ValnoZa
{
    public class ParameterDoc : DisableConditionalDoc, IParameterDoc
    {
        public event EventHandler<EventArgs> Active_ParameterChanged;
        public event EventHandler<EventArgs> Active_ParameterValueChanged;

        /// <summary>
        /// Null until a default or condition parameter has been selected.
        /// </summary>
        private ParameterID m_InternalActiveParameter = null;
        /// <summary>
        /// Null and unchanged values are ignored. A new parameter drops the cached value under the
        /// lock, raises Active_ParameterChanged, then recomputes the value, so listeners see the
        /// parameter change before any value change.
        /// </summary>
        private ParameterID m_ActiveParameter
        {
            get { return m_InternalActiveParameter; }
            set
            {
                lock (this)
                {
                    if (m_InternalActiveParameter == value || value == null)
                        return;
                    m_InternalActiveParameter = value;
                    m_ActiveParameterValue = null;
                }
                OnActive_ParameterChanged(new EventArgs());

                //we need to recompute the condition usage value
                UpdateActiveValue();
            }
        }

        protected internal ParameterDoc(DiagramDoc diagramDocOwner, int nDrawObjID) : base(diagramDocOwner, nDrawObjID)
        { }
        
        #region Updates
        private bool m_bInternalReadOnce = false;
        /// <summary>
        /// Becomes true once UpdateActiveValue sees an old or new value that is not null;
        /// DefaultParameter resets it. Each flip raises ParametersRead_HandledChanged.
        /// </summary>
        private bool m_bReadOnce
        {
            get { return m_bInternalReadOnce; }
            set
            {
                lock (this)
                {
                    if (m_bInternalReadOnce == value)
                        return;
                    m_bInternalReadOnce = value;
                }
                OnParametersRead_HandledChanged(new EventArgs());
            }
        }
        /// <summary>
        /// A freshly changed default parameter reports unhandled until its first value arrives,
        /// even when the base reports handled.
        /// </summary>
        public override bool ParametersUpdated_Handled
        {
            get { return m_bReadOnce && base.ParametersUpdated_Handled; }
        }
        #endregion

        private ParameterID m_DefaultParameter = null;
        public ParameterID DefaultParameter
        {
            get { return m_DefaultParameter; }
            // Ignores null and unchanged values. Switching parameters turns HandleUpdates off and
            // clears the read flag and cached value. UpdatingParametersChanged is raised only when
            // a previous parameter existed, so the first assignment stays silent. The active
            // parameter is then reselected.
            set
            {
                bool bActiveChanged = false;
                lock (this)
                {
                    if (m_DefaultParameter == value || value == null)
                        return;
                    ParameterID oldParam = m_DefaultParameter;
                    m_DefaultParameter = value;
                    HandleUpdates = false;
                    m_bReadOnce = false;
                    m_DefaultParamValue = null;
                    m_DefaultParamValue = null;
                    if (oldParam != null)
                        bActiveChanged = true;
                }
                if (bActiveChanged)
                    OnUpdatingParametersChanged(new EventArgs());
                UpdateActiveParameter();
            }
        }

        public ParameterID Active_Parameter
        {
            get { return m_ActiveParameter; }
        }

        public ParameterValue_ID Active_ParameterValue
        {
            get { return m_ActiveParameterValue; }
        }

		/// <summary>
		/// Default param value
		/// </summary>
		private ParameterValue_ID m_DefaultParamValue=null;
		/// <summary>
		/// Active param value
		/// </summary>
        private ParameterValue_ID m_ActiveParameterValue = null;
        
		/// <summary>
		/// Also runs inside DefaultParameter's lock. Enabling requests the default parameter from
		/// the owner's acquisition update; a Number of zero or less is never requested.
		/// </summary>
		public override bool HandleUpdates
        {
            get { return base.HandleUpdates; }
            set
            {
                lock (this)
                {
                    base.HandleUpdates = value;
                    if (value && DefaultParameter.Number > 0)
                    {
                        List<ParameterID> paramList = new List<ParameterID>();
                        paramList.Add(DefaultParameter);
                        if (DiagramDocOwner.AcquisitionUpdate != null)
                        {
                            DiagramDocOwner.AcquisitionUpdate.Parameters.AddUpdate(paramList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the default parameter when its Number is positive, followed by the base's
        /// parameters when IncludeSubObjects is set.
        /// </summary>
        public override List<ParameterID> GetUsedParameters(bool IncludeSubObjects)
        {
            lock (this)
            {
                List<ParameterID> result = new List<ParameterID>();
                if (DefaultParameter.Number > 0) 
                    result.Add(DefaultParameter);
                if (IncludeSubObjects)
                    result.AddRange(base.GetUsedParameters(IncludeSubObjects));
                return result;
            }
        }

        /// <summary>
        /// The base handles the update first; nothing more happens while updates are off. Each
        /// entry matching DefaultParameter replaces the cached value and refreshes the active
        /// value, and the active parameter is reselected after the loop.
        /// </summary>
        protected override void AcquisitionUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            lock (this)
            {
                base.AcquisitionUpdate_ParametersUpdate(sender, e);
                if (!HandleUpdates) return;

                foreach (ParameterValue_ID paramVal in e.ParameterInfo)
                {
                    if (paramVal.ParameterID == DefaultParameter)
                    {
                        m_DefaultParamValue = paramVal;
                        UpdateActiveValue();
                    }
                }
                UpdateActiveParameter();
            }
        }

        protected virtual void OnActive_ParameterChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent(Active_ParameterChanged, this, e);
        }

        protected virtual void OnActive_ParameterValueChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent(Active_ParameterValueChanged, this, e);
        }

        /// <summary>
        /// A display-parameter or condition change can switch which parameter is active.
        /// </summary>
        protected override void OnDisplayParameterChanged(DisplayParameterChangeEventArgs e)
        {
            base.OnDisplayParameterChanged(e);
            UpdateActiveParameter();
        }

        protected override void OnCondition_UsedChanged(EventArgs e)
        {
            base.OnCondition_UsedChanged(e);
            UpdateActiveParameter();
        }

        /// <summary>
        /// Takes the cached default value, or the condition's display value when a condition is
        /// used, or else null. Example: if the old value is null and a new value is present, a
        /// change is raised and the read flag is set; if both are null, it returns early and the
        /// read flag is untouched. Differing InternalValue or ParameterLink also counts as a
        /// change. The event fires after the lock is released.
        /// </summary>
        void UpdateActiveValue()
        {
            bool bChanged = false;

            lock (this)
            {
                ParameterValue_ID oldActiveVal = m_ActiveParameterValue;

                if (Active_Parameter == DefaultParameter)
                    m_ActiveParameterValue = m_DefaultParamValue;
                else if (Condition_Used)
                    m_ActiveParameterValue = Condition_DisplayParameterValue;
                else
                    m_ActiveParameterValue = null;

                if (oldActiveVal == null && m_ActiveParameterValue == null)
                    return;
                //Trigger the action if need be
                if (m_ActiveParameterValue == null || oldActiveVal == null ||
                    oldActiveVal.InternalValue != m_ActiveParameterValue.InternalValue ||
                    oldActiveVal.ParameterLink != m_ActiveParameterValue.ParameterLink)
                    bChanged = true;
                //This is the first time we have any data.  Let objects know.
                m_bReadOnce = true;
            }
            if (bChanged)
                OnActive_ParameterValueChanged(new EventArgs());
        }

        /// <summary>
        /// Because the setter skips null and unchanged values, reselecting the same parameter
        /// triggers no value recompute.
        /// </summary>
        void UpdateActiveParameter()
        {
            lock (this)
            {
                if (Condition_Used)
                    m_ActiveParameter = Condition_DisplayParameter;
                else
                    m_ActiveParameter = m_DefaultParameter;
            }
        }
    }
}
