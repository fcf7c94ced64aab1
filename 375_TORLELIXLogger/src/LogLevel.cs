namespace TORLELIX.Logger
{
    /// <summary>
    /// The level of a log entry. The safety editor view-model (113) names this type in a using
    /// alias and uses none of its values, so none is declared.
    /// </summary>
    public enum LogLevel
    {
    }
}
