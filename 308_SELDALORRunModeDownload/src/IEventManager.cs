/*
 * Contract for events keyed by a value of any type T: it checks whether a key is supported, adds
 * or removes handlers, and raises the event synchronously or asynchronously, with each call
 * reporting success as a bool.
 */
using System;

namespace SELDALOR.RunModeDownload
{
    public interface IEventManager
    {
        bool IsSupportedEvent<T>(T enumItem);

        bool Subscribe<T, A>(T enumItem, EventHandler<A> eventHandler) where A : EventArgs;

        bool Unsubscribe<T, A>(T enumItem, EventHandler<A> eventHandler) where A : EventArgs;

        bool FireSync<T>(T enumItem, object sender);

        bool FireAsync<T>(T enumItem, object sender);

        bool FireSync<T, A>(T enumItem, object sender, A args) where A : EventArgs;

        bool FireAsync<T, A>(T enumItem, object sender, A args) where A : EventArgs;
    }
}
