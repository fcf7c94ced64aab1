using System.Linq;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// ICommand defines the interface for the CommandQueue class that manages 
    /// and executes a command queue. Each queue should maintain channel control 
    /// and keep license commands safe from getting lost while another command 
    /// is being processed. Each command should be a called in a separate thread.
    /// 
    internal interface ICommand
    {
        ///
        /// This class provides the execution code used when it reads a command from the front
        /// of the interface
        /// 
        void Execute();

        ///
        /// Cancel the job and return true if the command shute down
        /// 
        /// client name
        /// 
        bool CancelForClient(string client);
    }
}
