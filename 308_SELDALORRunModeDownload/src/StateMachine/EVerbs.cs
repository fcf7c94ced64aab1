/*
 * Operation verbs that each state switches on alongside the user action.
 */
namespace SELDALOR.RunModeDownload.StateMachine
{
    public enum EVerbs
    {
        Go = 0,
        Skip = 1,
        Stop = 2,
        Restart = 3
    }
}
