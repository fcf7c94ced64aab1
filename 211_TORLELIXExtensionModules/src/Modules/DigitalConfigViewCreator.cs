/*
 * Supplies a DigitalConfigView whose data context is a DigitalPluginViewModel for the given slot.
 */
using System.Windows.Controls;
using TORLELIX.ExtensionModules.Modules.Ethernet;

namespace TORLELIX.ExtensionModules.Modules
{
    public class DigitalConfigViewCreator : PluginViewCreatorBase
    {
        public DigitalConfigViewCreator(int slotIndex)
        {
            slotIndex_ = slotIndex;
        }

        public override object GetControl()
        {
            DigitalConfigView view = new DigitalConfigView();
            // The view model is built on the first call only; later calls make a new view but bind
            // it to that same view model.
            if (vm_ == null)
            {
                vm_ = new DigitalPluginViewModel(slotIndex_);
            }
            view.DataContext = vm_;

            return view;
        }
    }
}
