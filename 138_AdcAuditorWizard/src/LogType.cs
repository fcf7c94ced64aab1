/*
 * Kinds of log entry; Error is 1 and Edit is 2.
 */
namespace AdcAuditorWizard
{
    public enum LogType { Success = 0, Error, Edit };
}
