namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// A workflow that runs against the connected device rather than the offline configuration.
    /// </summary>
    public interface IOnlineWorkflow : IWorkflow
    {
    }
}
