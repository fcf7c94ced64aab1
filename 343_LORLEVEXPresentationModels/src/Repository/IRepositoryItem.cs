namespace LORLEVEX.PresentationModels.Repository
{
    /// <summary>
    /// A model held by a ModelRepository, built by an IRepositoryItemBuilder and found by the
    /// interface it implements.
    /// </summary>
    public interface IRepositoryItem
    {
    }
}
