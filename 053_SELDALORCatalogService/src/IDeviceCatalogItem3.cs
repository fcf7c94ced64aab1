namespace SELDALOR.CatalogService
{
    /// <summary>
    /// How adding a catalog item enters the solution: as a new project of its own, or into an existing project.
    /// </summary>
    public enum CreateDeviceCatalogItemType
    {
        NewCamProject,
        AddIntoProject
    }

    /// <summary>
    /// Catalog entry that states how it is added and how many of it a solution or a project may hold
    /// (-1 for no limit).
    /// </summary>
    public interface IDeviceCatalogItem3 : IDeviceCatalogItem2
    {
        CreateDeviceCatalogItemType NewDeviceCatalogItemType { get; }

        int MaxDeviceCatalogItemsInSolution { get; }

        int MaxDeviceCatalogItemsInProject { get; }
    }
}
