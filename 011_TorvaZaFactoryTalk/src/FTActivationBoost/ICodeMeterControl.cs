/*
 * Declares one restart operation, named as asynchronous, for implementers to provide.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// Interface for CodeMeterControl
    /// 
    /// 
    internal interface ICodeMeterControl
    {
        void RestartAsync();
    }
}
