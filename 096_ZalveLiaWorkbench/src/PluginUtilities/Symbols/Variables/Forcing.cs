namespace ZalveLia.Workbench.PluginUtilities.Symbols.Variables
{
    using Acf;
    using Acf.Control;

    /// <summary>
    /// Forcing implementation Class.
    /// </summary>
    public class Forcing
    {
        /// <summary>
        /// Determines whether [is locked and wired channel variable].
        /// </summary>
        /// <param name="locked">if set to <c>true</c> [locked].</param>
        /// <param name="variable">The variable.</param>
        /// <returns>
        ///   <c>true</c> if [is locked and wired channel variable] [the specified locked]; otherwise, <c>false</c>.
        /// </returns>
        public static bool NeedPhysicalValue(bool locked, IAcfVariable variable)
        {
            // Returns false at once when not locked, without touching the variable; when locked, a
            // null variable throws here through GetViewpoint.
            return locked && (IsWiredVariable(variable) || IsChannel(variable.GetViewpoint(AcfViewpoint.Aam) as IAcfPartialDirectVariable));
        }

        /// <summary>
        /// Determines whether [is wired variable] [the specified variable].
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns>
        ///   <c>true</c> if [is wired variable] [the specified variable]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsWiredVariable(IAcfVariable variable)
        {
            // Either the variable's own channel or its Aam viewpoint must be an output direct
            // variable; inputs never count.
            return variable != null && IsChannel(variable.Channel);
        }

        /// <summary>
        /// Determines whether the specified partial direct variable is channel.
        /// </summary>
        /// <param name="partialDirectVariable">The partial direct variable.</param>
        /// <returns>
        ///   <c>true</c> if the specified partial direct variable is channel; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsChannel(IAcfPartialDirectVariable partialDirectVariable)
        {
            // Only output locations count; a null or non-direct variable gives false.
            return partialDirectVariable != null && partialDirectVariable.Location == AcfDirectVariableLocation.Output;
        }
    }
}
