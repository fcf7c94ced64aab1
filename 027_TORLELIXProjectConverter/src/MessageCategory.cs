/*
 * Severity of an upgrade message; it sets the sort order and the error-list category.
 */
namespace TORLELIX.ProjectConverter
{
    public enum MessageCategory
    {
        Information,
        Warning,
        Error
    }
}
