/*
 * Declares the two commands that a temporary device model must expose.
 */
using System.Windows.Input;

namespace LORLEVEX.DefaultPresentationBuilders {
    public interface ITemporaryDeviceModel {
        ICommand AddToProject { get; }
        ICommand CloseConnection { get; }
    }
}
