namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Marks the error list entries that the GSR components add, so that they can clear their own.
    /// </summary>
    public interface IErrorTask
    {
    }
}
