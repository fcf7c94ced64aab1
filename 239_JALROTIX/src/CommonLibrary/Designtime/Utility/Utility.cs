namespace JALROTIX.CommonLibrary.Designtime.Utility
{
    public static class Utility
    {
        /// <summary>
        /// Set by the automation interface when it drives the designer without the IDE.
        /// </summary>
        public static bool IsAutomationInterfaceApp { get; set; }
    }
}
