/*
 * Registry of navigation handlers, where NavigateTo dispatches a context and reports whether any
 * handler took it.
 */
using SELDALOR.Framework.Types;

namespace SELDALOR.NavigationService
{
    public interface INavigationService
    {
        void RegisterNavigationHandler(INavigationHandler handler);

        void UnregisterNavigationHandler(INavigationHandler handler);

        bool NavigateTo(INavigationContext context);
    }
}
