namespace RADrvWizardControls
{
    /// <summary>Values that the parameter calls take in place of a port.</summary>
    public static class BaseParameter
    {
        /// <summary>The port does not matter: the drive's own (host) port, 0.</summary>
        public const int DontCare = 0;
    }
}
