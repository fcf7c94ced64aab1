/*
 * Chooses which of up to three conditional display parameters a disabling diagram object shows. It
 * does this by testing bits of acquired parameter values, on top of the enable logic it inherits.
 * Deserialize turns the base class's three loaded condition records into ConditionalInfo entries,
 * each with a display parameter and three bit checks. ClearAndRemakeLastReadParameters then
 * collects every parameter those entries need into an update list and a last-value map.
 * Acquisition updates fill that map, and UpdateShownParameter picks the first used entry whose
 * checks all pass, raising events through the shown-parameter and full-read flags.
 */
using System;
using System.Collections.Generic;
using ZenmeTro;
using DALMELIO.DrvAPI;
using System.IO;

namespace ValnoZa
{
    public class DisableConditionalDoc : DisableObjDoc, IList<ConditionalInfo>
    {
        #region member variables
        /// <summary>
        /// When false, UpdateShownParameter skips every check and shows m_UnshownParameter; the
        /// flag is also passed along with each display-parameter change event.
        /// </summary>
        bool m_bConditionUsed = false;

        bool m_bInternalFullReadOnce = false;
        /// <summary>
        /// Set once UpdateShownParameter reaches a decision and cleared whenever the tracked
        /// parameter set is rebuilt. It feeds ParametersUpdated_Handled, so the setter raises the
        /// handled-changed notification, which fires only if the combined flag flips.
        /// </summary>
        bool m_bFullReadOnce
        {
            get { return m_bInternalFullReadOnce; }
            set
            {
                if (m_bInternalFullReadOnce == value)
                    return;

                m_bInternalFullReadOnce = value;
                OnParametersRead_HandledChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Sentinel display parameter with number 0. ClearAndRemakeLastReadParameters tracks only
        /// numbers above 0, so this one never has a last-read value and
        /// Condition_DisplayParameterValue returns null while it is shown.
        /// </summary>
        ParameterID m_UnshownParameter = new ParameterID(0, 0, ParameterType.RealParameter);

        ParameterID m_InternalShownParameter = new ParameterID();
        ParameterID m_ShownParameter
        {
            get { return m_InternalShownParameter; }
            set
            {
                ParameterID oldParam = m_InternalShownParameter;
                m_InternalShownParameter = value;

                // DisplayParameterChanged is raised only when the new value differs, so
                // re-evaluations that reach the same outcome stay silent.
                if (oldParam != m_InternalShownParameter)
                    OnDisplayParameterChanged(new DisplayParameterChangeEventArgs(m_InternalShownParameter, m_bConditionUsed));

            }
        }

        /// <summary>
        /// Distinct parameters above number 0 needed by the conditional entries, in first-seen
        /// order. This is separate from the base class's private list of the same name and is
        /// registered for acquisition only while conditions are used.
        /// </summary>
        List<ParameterID> m_ParamUpdateList = new List<ParameterID>();
        /// <summary>
        /// Keyed by the same parameters as m_ParamUpdateList. A null value means no reading has
        /// arrived since the last rebuild, which holds UpdateShownParameter at the unshown
        /// parameter.
        /// </summary>
        Dictionary<ParameterID, ParameterValue_ID> m_LastReadParamValues = new Dictionary<ParameterID, ParameterValue_ID>();

        /// <summary>
        /// Filled by Deserialize with one entry per loaded condition record.
        /// </summary>
        List<ConditionalInfo> m_ConditionalInfo = new List<ConditionalInfo>(3);
        #endregion

        /// <exclude/>
        protected internal DisableConditionalDoc(DiagramDoc diagramDocOwner, int nDrawObjID)
            : base(diagramDocOwner, nDrawObjID)
        { }

        #region properties
		public override bool ParametersUpdated_Handled
		{
			// Handled only after both the conditional choice and the inherited disable evaluation
			// have completed at least once, and communication is working.
			get { return m_bFullReadOnce && base.ParametersUpdated_Handled; }
		}

        public override bool HandleUpdates
        {
            get { return base.HandleUpdates; }
            set
            {
                // The base setter runs first so the update handler is attached. The conditional
                // parameters are then requested in addition, but only while conditions are in use;
                // turning Condition_Used on later does not register them by itself.
                base.HandleUpdates = value;

                if (value == true && m_bConditionUsed == true &&
                    (DiagramDocOwner.AcquisitionUpdate != null))
                {
                    DiagramDocOwner.AcquisitionUpdate.Parameters.AddUpdate(m_ParamUpdateList);
                }
            }
        }

        public bool Condition_Used
        {
            get { return m_bConditionUsed; }
            set
            {
                if (value == m_bConditionUsed)
                    return;

                m_bConditionUsed = value;
                // Re-evaluates before raising Condition_UsedChanged so listeners already see the
                // resulting display parameter. Turning it off forces the unshown parameter and
                // marks the full read as done.
                UpdateShownParameter();
                OnCondition_UsedChanged(new EventArgs());
            }
        }

        public ParameterID Condition_DisplayParameter
        {
            get { return m_ShownParameter; }
        }

        public ParameterValue_ID Condition_DisplayParameterValue
        {
            get
            {
                // Null when the shown parameter is untracked, such as the unshown sentinel, or has
                // not been read since the last rebuild.
                ParameterValue_ID lastVal;
                if (m_LastReadParamValues.TryGetValue(m_ShownParameter, out lastVal))
                    return lastVal;

                return null;
            }
        }

        public List<ParameterID> Condition_PossibleDisplayParameters
        {
            get
            {
                // Lists each entry's display parameter once, in entry order, including entries
                // that are not Used and parameters with number 0.
                List<ParameterID> returnParams = new List<ParameterID>();
                foreach (ConditionalInfo cInfo in this)
                {
                    if (!returnParams.Contains(cInfo.Parameter))
                        returnParams.Add(cInfo.Parameter);
                }

                return returnParams;
            }
        }
        #endregion

		/// <exclude/>
		public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            // The base call reads the condition records and the use flag into the m_DDO_ fields,
            // so it must come first.
            base.Deserialize(archive, reader);

            foreach (SCondParameter curSCond in m_DDO_CondParams)
            {
                List<ConditionalCheck> conditions = new List<ConditionalCheck>();
                // Each record yields three checks; a zero in m_CondValues means the checked bit
                // must be clear, and any other value means it must be set.
                conditions.Add(new ConditionalCheck
                    (
                    new ParameterID(DiagramDocOwner.Port, curSCond.m_nConditionalParm[0], ParameterType.RealParameter),
                    curSCond.m_CondBitNum[0], curSCond.m_CondValues[0] != 0
                    ));

                conditions.Add(new ConditionalCheck
                    (
                    new ParameterID(DiagramDocOwner.Port, curSCond.m_nConditionalParm[1], ParameterType.RealParameter),
                    curSCond.m_CondBitNum[1], curSCond.m_CondValues[1] != 0
                    ));

                conditions.Add(new ConditionalCheck
                    (
                    new ParameterID(DiagramDocOwner.Port, curSCond.m_nConditionalParm[2], ParameterType.RealParameter),
                    curSCond.m_CondBitNum[2], curSCond.m_CondValues[2] != 0
                    ));

                // Adding to the list directly bypasses the indexer setter, so the new entry's
                // change events are not subscribed here.
                m_ConditionalInfo.Add(new ConditionalInfo
                    (
                    curSCond.m_bSelected,
                    new ParameterID(DiagramDocOwner.Port, curSCond.m_nDisplayParm, ParameterType.RealParameter),
                    conditions
                    ));
            }

            // Rebuilding after all entries exist tracks every needed parameter with a null value
            // and clears m_bFullReadOnce until readings arrive.
            ClearAndRemakeLastReadParameters();

            // Goes through the property, so re-evaluation and the event happen only if the loaded
            // flag differs from the current one. When both are false, m_bFullReadOnce stays false
            // until the next re-evaluation.
            Condition_Used = m_DDO_UseConditionalParms;
        }

        public override List<ParameterID> GetUsedParameters(bool IncludeSubObjects)
        {
            // Returns a new list, so callers can change it without touching m_ParamUpdateList. The
            // base list is appended when IncludeSubObjects is set, and a parameter present in both
            // appears twice.
            List<ParameterID> retList = new List<ParameterID>(m_ParamUpdateList);
            if (IncludeSubObjects)
                retList.AddRange(base.GetUsedParameters(IncludeSubObjects));

            return retList;
        }

        protected override void AcquisitionUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            // The base handler updates the inherited enabled state from the same batch before the
            // conditional values are taken.
            base.AcquisitionUpdate_ParametersUpdate(sender, e);

            if (!HandleUpdates) return;

            foreach (ParameterValue_ID curParamVal in e.ParameterInfo)
            {
                // Only parameters already tracked are stored; other values in the batch are
                // ignored, so the map's key set never grows here.
                if (m_LastReadParamValues.ContainsKey(curParamVal.ParameterID))
                    m_LastReadParamValues[curParamVal.ParameterID] = curParamVal;
            }

            // Re-evaluates once after the whole batch is stored, so the decision uses values from
            // that update together.
            UpdateShownParameter();
        }

        public event EventHandler<DisplayParameterChangeEventArgs> Condition_DisplayParameterChanged;
        protected virtual void OnDisplayParameterChanged(DisplayParameterChangeEventArgs e)
        {
            ThreadInvoker.InvokeEvent<DisplayParameterChangeEventArgs>(Condition_DisplayParameterChanged, this, e);
        }

        public event EventHandler<EventArgs> Condition_PossibleDisplayParametersChanged;
        protected virtual void OnCondition_PossibleDisplayParametersChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent<EventArgs>(Condition_PossibleDisplayParametersChanged, this, e);
        }

        public event EventHandler<EventArgs> Condition_UsedChanged;
        protected virtual void OnCondition_UsedChanged(EventArgs e)
        {
            ThreadInvoker.InvokeEvent<EventArgs>(Condition_UsedChanged, this, e);
        }

        #region private methods
        /// <summary>
        /// The result is the display parameter of the first Used entry, in list order, whose checks
        /// all pass, or the sentinel if none pass. Example: a check with Bit 3 and BitValue true
        /// against an internal value of 10 (binary 1010) computes 10 &amp; 8 = 8, which is
        /// non-zero, so it passes. With BitValue false it fails and ends that entry's checks.
        /// </summary>
        private void UpdateShownParameter()
        {
            if (!Condition_Used)
            {
                m_bFullReadOnce = true;
                m_ShownParameter = m_UnshownParameter;
                return;
            }
            
            // Until every tracked parameter has a reading, the sentinel is shown and
            // m_bFullReadOnce is left unchanged, so the object does not yet count as handled.
            foreach (ParameterValue_ID curVal in m_LastReadParamValues.Values)
            {
                if (curVal == null)
                {
                    m_ShownParameter = m_UnshownParameter;
                    return;
                }
            }

            ParameterID GoodDisplayParam = m_UnshownParameter;

            for (int i = 0; i < Count; ++i)
            {
                // Entries that are not Used are skipped here but still keep their parameters
                // tracked.
                if (this[i].Used)
                {
                    bool good = true;
                    for (int j = 0; j < this[i].Count; ++j)
                    {
                        ConditionalCheck check = this[i][j];
                        ParameterID thisParam = check.Parameter;

                        // A check whose parameter number is 0 is treated as absent; an entry whose
                        // checks are all absent passes.
                        if (thisParam.Number == 0)
                            continue;

                        ParameterValue_ID thisVal = m_LastReadParamValues[thisParam];
                        // A negative bit ends the whole evaluation at once with the choice made so
                        // far. That choice is still the sentinel, because the outer loop stops at
                        // the first passing entry.
                        if (check.Bit < 0)
                        {
                            m_ShownParameter = GoodDisplayParam;
                            m_bFullReadOnce = true;
                            return;
                        }

                        if (check.BitValue)
                            good &= ((thisVal.InternalValue & (1 << check.Bit)) != 0);
                        else
                            good &= ((thisVal.InternalValue & (1 << check.Bit)) == 0);

                        // Stops at the first failing check of this entry.
                        if (good == false)
                            break;
                    }

                    if (good)
                    {
                        GoodDisplayParam = this[i].Parameter;
                        break;
                    }
                }
            }


            // Reached either after a passing entry or with the sentinel when no entry passed.
            m_ShownParameter = GoodDisplayParam;
            m_bFullReadOnce = true;
		}

        /// <summary>
        /// Rebuilds the tracked set from scratch: each entry whose display parameter is above 0
        /// contributes that parameter and its checks' parameters above 0, each added once. Entries
        /// with a display parameter of 0 or below contribute none of their check parameters.
        /// Example: two entries both showing parameter 5 and both checking parameter 7 give the
        /// list [5, 7].
        /// </summary>
        void ClearAndRemakeLastReadParameters()
        {
            m_ParamUpdateList.Clear();
            m_LastReadParamValues.Clear();
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].Parameter.Number > 0)
                {
                    ParameterID thisParam = this[i].Parameter;
                    if (!m_ParamUpdateList.Contains(thisParam))
                    {
                        m_ParamUpdateList.Add(thisParam);
                        m_LastReadParamValues.Add(thisParam, null);
                    }

                    for (int j = 0; j < this[i].Count; ++j)
                    {
                        if (this[i][j].Parameter.Number > 0)
                        {
                            thisParam = this[i][j].Parameter;
                            if (!m_ParamUpdateList.Contains(thisParam))
                            {
                                m_ParamUpdateList.Add(thisParam);
                                m_LastReadParamValues.Add(thisParam, null);
                            }
                        }
                    }
                }
            }

            // Every stored value is now null, so the object counts as unhandled until
            // UpdateShownParameter sees a full set of readings.
            m_bFullReadOnce = false;
            OnUpdatingParametersChanged(new EventArgs());
        }
        #endregion

        #region IList<ConditionalInfo> Members

        public int IndexOf(ConditionalInfo item)
        {
            return m_ConditionalInfo.IndexOf(item);
        }

        void IList<ConditionalInfo>.Insert(int index, ConditionalInfo item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IList<ConditionalInfo>.RemoveAt(int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ConditionalInfo this[int index]
        {
            get
            {
                return m_ConditionalInfo[index];
            }
            set
            {
                // Replacing an entry moves the change subscriptions from the old object to the new
                // one. It then rebuilds tracking, which discards all stored readings, so the
                // sentinel is shown until fresh values arrive.
                if (value == null)
                    throw new ArgumentNullException();

                ConditionalInfo oldInfo = m_ConditionalInfo[index];
                if (!object.ReferenceEquals(oldInfo, value) && oldInfo != null)
                {
                    oldInfo.ParamChanged_ReevaluateCondition -= ConditionalInfo_ParChanged;
                    oldInfo.ReevaluateCondition -= ConditionalInfo_Reevaluate;
                }

                value.ParamChanged_ReevaluateCondition += ConditionalInfo_ParChanged;
                value.ReevaluateCondition += ConditionalInfo_Reevaluate;
                m_ConditionalInfo[index] = value;

                ClearAndRemakeLastReadParameters();
                OnCondition_PossibleDisplayParametersChanged(new EventArgs());
                UpdateShownParameter();
            }
        }

        void ICollection<ConditionalInfo>.Add(ConditionalInfo item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection<ConditionalInfo>.Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(ConditionalInfo item)
        {
            return m_ConditionalInfo.Contains(item);
        }

        public void CopyTo(ConditionalInfo[] array, int arrayIndex)
        {
            m_ConditionalInfo.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_ConditionalInfo.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<ConditionalInfo>.Remove(ConditionalInfo item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IEnumerator<ConditionalInfo> GetEnumerator()
        {
            return m_ConditionalInfo.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_ConditionalInfo.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// A changed parameter alters what must be acquired, so listeners are told the updating
        /// parameters changed before the choice is re-evaluated.
        /// </summary>
        void ConditionalInfo_ParChanged(object sender, EventArgs e)
        {
            OnUpdatingParametersChanged(e);
            UpdateShownParameter();
        }

        /// <summary>
        /// Raised for a Used change or a check edit that keeps the same parameter, so only the
        /// choice is re-evaluated.
        /// </summary>
        void ConditionalInfo_Reevaluate(object sender, EventArgs e)
        {
            UpdateShownParameter();
        }
    }

    /// <summary>
    /// One display-parameter choice: a Used flag, the parameter to show and the list of checks
    /// given at construction. Edits raise ReevaluateCondition, or ParamChanged_ReevaluateCondition
    /// when a parameter changes; the owning DisableConditionalDoc handles both once its indexer has
    /// subscribed.
    /// </summary>
    public class ConditionalInfo : IList<ConditionalCheck>
    {
        bool m_bUsed;
        ParameterID m_parameter;
        List<ConditionalCheck> m_Conditions;

        public bool Used
        {
            get { return m_bUsed; }
            set
            {
                if (m_bUsed != value)
                    OnReevaluateCondition();

                m_bUsed = value;
            }
        }

        public ParameterID Parameter
        {
            get { return m_parameter; }
            set
            {
                if (m_parameter != value)
                    OnParamChanged_ReevaluateCondition();

                m_parameter = value;
            }
        }
        
        /// <summary>
        /// The conditions list is stored by reference, not copied. Setting Used and Parameter
        /// through their properties raises events, but no handler can be attached to the new object
        /// yet.
        /// </summary>
        internal ConditionalInfo(bool used, ParameterID param,
             List<ConditionalCheck> conditions)
        {
            this.Used = used;
            this.Parameter = param;
            m_Conditions = conditions;
        }

        internal event EventHandler<EventArgs> ReevaluateCondition;
        internal event EventHandler<EventArgs> ParamChanged_ReevaluateCondition;

        void OnReevaluateCondition()
        {
            ThreadInvoker.InvokeEvent<EventArgs>(ReevaluateCondition, this, EventArgs.Empty);
        }

        private void OnParamChanged_ReevaluateCondition()
        {
            ThreadInvoker.InvokeEvent<EventArgs>(ParamChanged_ReevaluateCondition, this, EventArgs.Empty);
        }

        #region IList<ConditionalCheck> Members
        public int IndexOf(ConditionalCheck item)
        {
            return m_Conditions.IndexOf(item);
        }

        void IList<ConditionalCheck>.Insert(int position, ConditionalCheck item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IList<ConditionalCheck>.RemoveAt(int position)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ConditionalCheck this[int position]
        {
            get
            {
                return m_Conditions[position];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                ConditionalCheck oldVal = m_Conditions[position];
                m_Conditions[position] = value;

                // A check whose parameter changed raises the parameter event so the owner reports
                // new updating parameters; otherwise only a re-evaluation is requested.
                if (oldVal.Parameter != value.Parameter)
                    OnParamChanged_ReevaluateCondition();
                else
                    OnReevaluateCondition();
            }
        }
        #endregion

        #region ICollection<ConditionalCheck> Members
        void ICollection<ConditionalCheck>.Add(ConditionalCheck item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection<ConditionalCheck>.Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Contains(ConditionalCheck item)
        {
            return m_Conditions.Contains(item);
        }

        public void CopyTo(ConditionalCheck[] array, int arrayIndex)
        {
            m_Conditions.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_Conditions.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<ConditionalCheck>.Remove(ConditionalCheck item)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region IEnumerable<ConditionalCheck> Members
        public IEnumerator<ConditionalCheck> GetEnumerator()
        {
            return m_Conditions.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Conditions.GetEnumerator();
        }

        #endregion

    }
}
