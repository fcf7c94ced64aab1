/*
 * Contract for a project: editable name, folder and file name, plus its owning solution, fixed
 * guid and Save.
 */
using System;

namespace SELDALOR.AutomationInterface.Types
{
    public interface ICcwProject
    {
        string ProjectName { get; set; }
        string ProjectFolderName { get; set; }
        string ProjectFileName { get; set; }
        ICcwSolution Solution { get; }
        Guid ProjectGuid { get; }
        void Save();
    }
}
