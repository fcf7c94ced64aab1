/*
 * Outcome of a project revision check: valid, two incompatibilities, or unreadable.
 */
namespace TORLELIX.ModelInterface.Common
{
    public enum ProjectValidateFlag
    {
        RevisionCheckIsValid = 0,
        ProjectAndCCWIncompatible = 1,
        ProjectAndGSRIncompatible = 2,
        ProjectUnreadable = 3
    }
}
