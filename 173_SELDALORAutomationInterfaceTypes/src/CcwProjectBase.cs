/*
 * Base for projects tied to one solution. The constructor rejects a null solution and subscribes
 * to the solution's Closing event. When the solution closes, OnSolutionClose runs, and by default
 * it calls the subclass's Save.
 */
using System;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Types
{
    public abstract class CcwProjectBase : ICcwProject
    {
        private readonly Guid _projectGuid;

        private readonly ICcwSolution _solution;

        protected CcwProjectBase(ICcwSolution solution, Guid projGuid)
        {
            if (solution == null)
                throw new ArgumentNullException("solution", "the solution can not be null");

            _solution = solution;
            _projectGuid = projGuid;
            // The handler captures this instance, so the solution's event holds a reference to the
            // project from construction on.
            _solution.Closing += (sender, args) => OnSolutionClose();
        }

        public virtual bool IsBuildInCCW => false;

        public ICcwSolution Solution => _solution;

        public Guid ProjectGuid => _projectGuid;

        public abstract string ProjectName { get; set; }

        public abstract string ProjectFolderName { get; set; }

        public abstract string ProjectFileName { get; set; }

        /// <summary>
        /// Overrides can change or skip the default save-on-close.
        /// </summary>
        protected virtual void OnSolutionClose()
        {
            Save();
        }

        public abstract void Save();
    }
}
