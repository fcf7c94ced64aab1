namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Once Freeze is called, IsFrozen reports it. CloneUnfrozen gives an editable copy instead of
    /// thawing the original.
    /// </summary>
    public interface IFreezable
    {
        bool IsFrozen { get; }
        void Freeze();

        /// <summary>
        /// Houses the logic necessary to make an unfrozen clone from 
        /// an existing object.  This could be a shallow or deep copy 
        /// depending on the situation.
        /// </summary>
        IFreezable CloneUnfrozen();
    }
}
