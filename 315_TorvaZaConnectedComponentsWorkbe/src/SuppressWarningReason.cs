namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Justifications given with the code-analysis suppressions of this assembly.
    /// </summary>
    internal static class SuppressWarningReason
    {
        public const string LegacyCodeReason = "Legacy code";
    }
}
