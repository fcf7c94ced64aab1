namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Holds one rung comment split into its first line as title and the remaining lines as
    /// description.
    /// </summary>
    public class RungCommentMapped
    {

        /// <summary>
        /// the rung output value.
        /// </summary>
        public string RungOutput { get; set; }

        /// <summary>
        /// The title value, the first line found out.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// the comments value, the others lines found out.
        /// </summary>
        public string Description { get; set; }
    }
}
