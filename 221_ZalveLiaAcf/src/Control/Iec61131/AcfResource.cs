/*
 * Base resource that owns a lazily built task collection and a lazily built program collection,
 * each from an abstract factory. Tasks are registered with PostInitializeChild, listed by
 * GetCollectionsCore, and unsubscribed, disposed and cleared on Dispose. Programs are only
 * created, null-checked and disposed. Public getters take SyncRoot, and the constructor passes
 * EditResource as the edit right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfResource : AcfVariableScope, IAcf61131Resource, IAcfCorePort
    {
        IAcfCollection<IAcfTask> _tasks;
        /// <summary>
        /// Unlike tasks, this collection is neither registered with PostInitializeChild nor listed
        /// in GetCollectionsCore.
        /// </summary>
        IAcfCollection<IAcfResourceProgram> _programs;

        protected abstract IAcfCollection<IAcfTask> CreateInitialTasks();

        protected AcfResource()
            : base(Acf61131Features.EditResource)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResetTasks();
                if (_programs is IDisposable)
                {
                    ((IDisposable)_programs).Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Calling GetTasks here creates the task collection if it does not exist yet.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(
                new IAcfCollection[] {
                    this.GetTasks()
                });
        }

        /// <summary>
        /// Overrides the base check so that a resource always reports editing as allowed.
        /// </summary>
        protected override bool GetIsAllowEditCore()
        {
            return true;
        }
        #region Tasks

        void ResetTasks()
        {
            if (_tasks != null)
            {
                UnsubscribeFromComponent(_tasks);
                if (_tasks is IDisposable)
                {
                    ((IDisposable)_tasks).Dispose();
                }
                _tasks = null;
            }
        }

        IAcfCollection<IAcfTask> InitializeTasks()
        {
            _tasks = CreateInitialTasks();
            PostInitializeChild(_tasks);
            return _tasks;
        }

        IAcfCollection<IAcfTask> GetTasks()
        {
            return _tasks ?? InitializeTasks();
        }
        #endregion

        #region Programs

        protected abstract IAcfCollection<IAcfResourceProgram> CreateProgramsCore();

        IAcfCollection<IAcfResourceProgram> InitializePrograms()
        {
            _programs = CreateProgramsCore();
            // A null from the factory throws, and because the field is then still null, the next
            // read calls the factory again. For example, a factory that returns null twice and
            // then a collection fails two reads and succeeds on the third.
            if (_programs == null)
            {
                throw new InvalidOperationException("InitializePrograms");
            }
            return _programs;
        }

        IAcfCollection<IAcfResourceProgram> GetPrograms()
        {
            return _programs ?? InitializePrograms();
        }

        #endregion

        #region IAcfResource Members
        public IAcfCollection<IAcfTask> Tasks
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.GetTasks();
                }
            }
        }

        public IAcfCollection<IAcfResourceProgram> Programs
        {
            get
            {
                lock (SyncRoot)
                {
                    return this.GetPrograms();
                }
            }
        }

        /// <summary>
        /// Left abstract so each subclass stores the debug flag itself.
        /// </summary>
        public abstract bool IsGeneratingDebugInfo { get; set; }
        #endregion

        #region IAcfCorePort Members

        /// <summary>
        /// Persistence does nothing by default, and the file name properties throw until a subclass
        /// overrides them.
        /// </summary>
        public virtual void Serialize(IAcfCorePortArguments options)
        { }
        public virtual void Deserialize(IAcfCorePortArguments options)
        { }

        public virtual string FileDefaultName
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string FileDefaultExtension
        {
            get { throw new NotImplementedException(); }
        }
        #endregion
    }
}
