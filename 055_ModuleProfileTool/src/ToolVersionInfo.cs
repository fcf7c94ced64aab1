/*
 * Enumerations for the tool's working edition and the two views a super user can switch between.
 */
namespace ModuleProfileTool
{
    public enum WorkingEdition
    {
        CommonUser = 0,
        EncompassPartner
    }

    public enum WorkingModeForSuperUser
    {
        SuperUserView = 0,
        NormalUserView
    }
}
