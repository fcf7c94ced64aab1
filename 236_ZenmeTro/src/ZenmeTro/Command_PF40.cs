namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 40 commands.
    /// </summary>
    public class Command_PF40 : Command_PF4
    {
        /// <summary>
        /// Gets an instance of the <see cref="Command_PF40"/> object.
        /// </summary>
        public Command_PF40()
        {
        }
    }
}
