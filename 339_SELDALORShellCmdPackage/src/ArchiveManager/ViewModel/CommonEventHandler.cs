/*
 * Declares a delegate type for close-window events that pass only the sender.
 */
namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    public delegate void CloseWindowEventHandler(object sender);
}
