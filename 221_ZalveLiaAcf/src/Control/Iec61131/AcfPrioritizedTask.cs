/*
 * Task base that holds a priority expression as an owned child. Setting Priority to a different
 * instance checks the EditTask right and validates the expression. It then raises changing,
 * detaches the old expression, attaches and subscribes to the new one, and raises changed, all
 * under SyncRoot.
 */
using System;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfPrioritizedTask : AcfTask, IAcfPrioritizedTask
    {
        Imperative.IAcfExpression _priority;

        /// <summary>
        /// Unsubscribes from the old expression and clears its Parent so it no longer points back
        /// at this task.
        /// </summary>
        void ResetPriority()
        {
            if (_priority != null)
            {
                UnsubscribeFromComponent(_priority);
                _priority.Parent = null;
                _priority = null;
            }
        }

        Imperative.IAcfExpression GetPriority()
        {
            return _priority;
        }

        /// <summary>
        /// Accepts every expression by default; an override that returns false makes the setter
        /// throw ArgumentException before anything changes.
        /// </summary>
        protected virtual bool IsValidPriorityCore(Imperative.IAcfExpression priority)
        {
            return true;
        }

        void SetPriority(Imperative.IAcfExpression priority)
        {
            if (priority == null)
            {
                throw new ArgumentNullException("priority");
            }
            // The comparison is by reference, so assigning the same instance again is a no-op and
            // does not demand the right.
            if (!object.ReferenceEquals(_priority, priority))
            {
                if (!this.DemandFeature(
                    "SetPriority",
                    Acf61131Features.EditTask,
                    AcfFeatureArgs.Empty))
                {
                    // If the right is denied, the method returns without any change or exception.
                    return;
                }
                if (!IsValidPriorityCore(priority))
                {
                    throw new ArgumentException("priority");
                }
                NotifyPropertyChanging("Priority");
                ResetPriority();
                _priority = priority;
                _priority.Parent = this;
                SubscribeToComponent(_priority);
                NotifyPropertyChanged("Priority");
            }
        }

        public Imperative.IAcfExpression Priority
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetPriority();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetPriority(value);
                }
            }
        }
    }
}
