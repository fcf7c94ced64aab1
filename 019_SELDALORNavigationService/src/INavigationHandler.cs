/*
 * Handlers first report whether they accept a navigation context, then carry it out.
 */
using SELDALOR.Framework.Types;

namespace SELDALOR.NavigationService
{
    public interface INavigationHandler
    {
        bool CanHandleNavigation(INavigationContext context);

        void HandleNavigation(INavigationContext context);
    }
}
