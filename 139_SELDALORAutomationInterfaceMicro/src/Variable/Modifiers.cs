namespace SELDALOR.AutomationInterface.Micro800.Types.Variable
{
    /// <summary>
    /// Defines Attributes or Modifiers
    /// </summary>
    public enum Modifiers
    {
        /// <summary>
        /// NonRetain is 0, so default(Modifiers) and a new variable with no modifier set both read
        /// as NonRetain.
        /// </summary>
        NonRetain = 0,
        Retain = 1,
        Constant = 2,
    }
}
