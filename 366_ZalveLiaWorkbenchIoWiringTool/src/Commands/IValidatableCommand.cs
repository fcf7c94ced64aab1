namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    /// <summary>
    /// Interface to implement by commands that have the ability to check if execute and reverse 
    /// are valid before their execution.
    /// </summary>
    public interface IValidatableCommand
    {
        /// <summary>
        /// Determines whether the execute validation method will give a valid result.
        /// </summary>
        /// <returns>Result of validation method.</returns>
        bool IsExecuteValid();

        /// <summary>
        /// Determines whether the reverse validation method will give a valid result.
        /// </summary>
        /// <returns>Result of validation method.</returns>
        bool IsReverseValid();
    }
}
