/*
 * Contract for a listener that re-raises PropertyChanged events of objects registered with it.
 */
using System.ComponentModel;

namespace SELDALOR.EventListener
{
    public interface IEventListener : INotifyPropertyChanged
    {
        bool Register(INotifyPropertyChanged eventOwner);
        bool Unregister(INotifyPropertyChanged eventOwner);
    }
}
