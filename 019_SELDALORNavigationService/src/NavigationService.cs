/*
 * Dispatches navigation contexts to handlers registered at runtime, offered to Visual Studio as
 * SNavigationService; the first accepting handler, in registration order, wins.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;
using SELDALOR.Framework.Types;

namespace SELDALOR.NavigationService
{
    [ProvideService(typeof(SNavigationService))]
    public class NavigationService : INavigationService
    {
        private List<INavigationHandler> navigationHandlers = new List<INavigationHandler>();

        public bool NavigateTo(INavigationContext context)
        {
            foreach (INavigationHandler navigationHandler in navigationHandlers)
            {
                if(navigationHandler.CanHandleNavigation(context))
                {
                    navigationHandler.HandleNavigation(context);
                    // Returning here means later handlers never see this context.
                    return true;
                }
            }

            // Also reached when no handlers are registered.
            return false;
        }

        public void RegisterNavigationHandler(INavigationHandler handler)
        {
            navigationHandlers.Add(handler);
        }

        public void UnregisterNavigationHandler(INavigationHandler handler)
        {
            // Removes only the first occurrence; unknown handlers are ignored.
            navigationHandlers.Remove(handler);
        }
    }
}
