namespace LORLEVEX.Framework.API.Contracts
{
    /// <summary>
    ///     This interface will define that the implementing viewmodel has a dirty flag that can indicate when the data has been modified
    /// </summary>
    public interface IStatefulViewModel
    {
        /// <summary>
        ///     A value indicating whether the data is in a dirty state or not
        /// </summary>
        bool IsDirty { get; set; }
    }
}
