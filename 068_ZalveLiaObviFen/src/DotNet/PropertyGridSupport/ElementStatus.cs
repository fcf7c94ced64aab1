namespace ZalveLia.ObviFen.DotNet.PropertyGridSupport
{
    using ZalveLia.Acf;

    /// <summary>
    /// Element states the property grid and the collections of the model test beyond
    /// <see cref="AcfElementStatus"/>'s own names.
    /// </summary>
    public static class ElementStatus
    {
        /// <summary>
        /// An element cut to be pasted elsewhere, detached (orphan) in between.
        /// </summary>
        public const AcfElementStatus CutOperation = AcfElementStatus.Orphan;
    }
}
