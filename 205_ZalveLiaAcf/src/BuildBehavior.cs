namespace ZalveLia.Acf
{
    /// <summary>
    /// Defines how a build is performed.
    /// </summary>
    public enum BuildBehavior : int
    {
        /// <summary>
        /// The default build.
        /// </summary>
        DefaultBuild = 0,

        /// <summary>
        /// Always build the whole solution.
        /// </summary>
        AlwaysSolutionBuild = 1,
    }
}
