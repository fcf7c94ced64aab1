/*
 * Lets an object supply the navigation context that describes where to go.
 */
namespace SELDALOR.Framework.Types
{
    public interface INavigatable
    {
        INavigationContext GetNavigateContext();
    }
}
