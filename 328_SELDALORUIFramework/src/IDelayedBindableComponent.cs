/*
 * Declares a bindable component that also exposes a read-only binding specification string.
 */
using System.Windows.Forms;

namespace SELDALOR.UI.Framework
{
    public interface IDelayedBindableComponent : IBindableComponent
    {
        string BindingSpec { get; }
    }
}
