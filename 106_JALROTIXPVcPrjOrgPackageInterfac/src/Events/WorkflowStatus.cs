namespace JALROTIX.PVcPrjOrgPackage.Interfaces.Events
{
    /// <summary>
    /// The status that a workflow (an upload, a download) reports in WorkflowEventArgs.Status: 0
    /// when it succeeded; its failures report negative numbers.
    /// </summary>
    public static class WorkflowStatus
    {
        public const int Succeeded = 0;
    }
}
