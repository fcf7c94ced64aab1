namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// This class is intentionally left blank;
    /// it serves as a repository for documentation
    /// comments for the LORLEVEX.WpfView namespace.
    /// </summary>
    class NamespaceDoc
    {
    }
}
