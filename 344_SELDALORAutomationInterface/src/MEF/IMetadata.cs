namespace SELDALOR.AutomationInterface.MEF
{
    /// <summary>
    /// Metadata exposed by each exported automation interface processor.
    /// </summary>
    internal interface IMetadata
    {
        /// <summary>
        /// Name of the automation interface processor
        /// </summary>
        string Name { get; }
    }
}
