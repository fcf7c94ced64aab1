namespace SELDALOR.Framework.Types
{
    /// <summary>
    /// A place the editor can navigate to (a feature page, a module page, a tag list). Handlers of the
    /// navigation service recognise the concrete context type and act on its data.
    /// </summary>
    public interface INavigationContext
    {
    }
}
