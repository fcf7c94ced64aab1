namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    /// <summary>
    /// Types of supported containers
    /// </summary>
    public enum ContainerKind
    {
        /// <summary>
        /// Ladder logic POU
        /// </summary>
        LD,

        /// <summary>
        /// Function Block Diagram POU
        /// </summary>
        FBD,

        /// <summary>
        /// Structured Text POU
        /// </summary>
        ST,

        /// <summary>
        /// Others
        /// </summary>
        Others
    }
}
