namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// type of class being merged
    interface IMergable<T>
    {
        /// <summary>
        /// This returns the merged result; whether the input or the instance is modified is up to
        /// the implementer.
        /// </summary>
        T Merge(T input);
    }
}
