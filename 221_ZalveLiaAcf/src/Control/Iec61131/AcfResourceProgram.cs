/*
 * Base for a program placed on a resource, holding a POU call and a lazily built collection of
 * tasks. Storage of the call lives in abstract hooks. SetPouCall wraps those hooks with a null
 * check, an equality test, the EditResourceProgram right check, validation and change
 * notifications. The task collection is built on the first read of WithTasks and subscribed to,
 * and the public accessors take SyncRoot.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Iec61131
{
    [Serializable]
    public abstract class AcfResourceProgram : AcfSymbolicElement, IAcfResourceProgram
    {
        IAcfCollection<IAcfTask> _tasks;

        protected abstract IAcfCollection<IAcfTask> CreateTasksCore();
        protected abstract ZalveLia.Acf.Control.Imperative.IAcfPouCall GetPouCallCore();
        protected abstract bool IsValidPouCallCore(ZalveLia.Acf.Control.Imperative.IAcfPouCall pouCall);
        protected abstract void SetPouCallCore(ZalveLia.Acf.Control.Imperative.IAcfPouCall pouCall);

        /// <summary>
        /// Subscribes to the new collection but, unlike the other lazy collections here, does not
        /// call PostInitializeChild.
        /// </summary>
        IAcfCollection<IAcfTask> InitializeTasks()
        {
            _tasks = this.CreateTasksCore();
            SubscribeToComponent(_tasks);
            return _tasks;
        }

        IAcfCollection<IAcfTask> GetTasks()
        {
            return _tasks ?? InitializeTasks();
        }

        ZalveLia.Acf.Control.Imperative.IAcfPouCall GetPouCall()
        {
            return GetPouCallCore();
        }

        void SetPouCall(ZalveLia.Acf.Control.Imperative.IAcfPouCall pouCall)
        {
            if (pouCall == null)
            {
                throw new ArgumentNullException("pouCallExpression");
            }
            ZalveLia.Acf.Control.Imperative.IAcfPouCall priorPouCall = GetPouCall();
            // Uses Equals rather than reference identity, and any call proceeds when no prior call
            // exists.
            if (priorPouCall == null || !priorPouCall.Equals(pouCall))
            {
                if (!this.DemandFeature(
                    "SetPouCall",
                    Acf61131Features.EditResourceProgram,
                    new AcfElementFeatureArg(pouCall)))
                {
                    // If the right is denied, the method returns silently and leaves the call as
                    // it was.
                    return;
                }

                // Validation runs after the right check, so an invalid call throws only for a
                // caller who holds the right.
                if (IsValidPouCallCore(pouCall))
                {
                    NotifyPropertyChanging("ResourceProgramPouCall");
                    SetPouCallCore(pouCall);
                    NotifyPropertyChanged("ResourceProgramPouCall");
                }
                else
                {
                    throw new ArgumentException("pouCall");
                }
            }
        }

        public IAcfCollection<IAcfTask> WithTasks
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetTasks();
                }
            }
        }

        public ZalveLia.Acf.Control.Imperative.IAcfPouCall PouCall
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetPouCall();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetPouCall(value);
                }
            }
        }
    }
}
