/*
 * Shared enums; workflows receive a BlockingType as their blocking region, defaulting to FullBlock
 * in the import and upload workflows.
 */
using LORLEVEX.OperationComponents.GenericWorkflowClasses;

namespace LORLEVEX.OperationComponents
{
    public enum BlockingType
    {
        Unblock,
        FullBlock,
        PartialBlock,
        CompleteBlock,
        CustomBlock
    }

    public enum DeviceSources
    {
        Project,
        Device,
        ProjectAndDevice,
        NotSelected
    }
}
