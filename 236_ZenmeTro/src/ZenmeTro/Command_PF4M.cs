namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic control bits for PowerFlex 4M commands.  
    /// </summary>
    public class Command_PF4M : Command_PF4
    {
        /// <summary>
        /// Gets an instance of the <see cref="Command_PF4M"/> object.
        /// </summary>
        public Command_PF4M()
        {
        }
    }
}
