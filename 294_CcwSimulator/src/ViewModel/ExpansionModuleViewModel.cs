using System.Collections.Generic;
using Ccw.Simulator.Interface;

using System.Windows;
using System.Windows.Controls;

namespace Ccw.Simulator.ViewModel
{ 
    /// <summary>
    /// Base for expansion modules that get output data for their own slot and pass user inputs to
    /// the controller model.
    /// </summary>
    public abstract class ExpansionModuleViewModel : ModuleViewModel, IExpansionModuleViewModel
    {
        private UIElement moduleView;

        private IWireTableManager wireTableManager = WireTableManager.Instance;
        public IWireTableManager WireTableManagerInstance
        {
            protected get { return wireTableManager; }
            set { wireTableManager = value; }
        }

        public override UIElement ModuleView
        {
            get { return moduleView; }
            set
            {
                moduleView = value;
                var userControl = moduleView as UserControl;

                if (userControl == null)
                {
                    return;
                }
                // Only a UserControl view sets ViewWidth; any other element leaves the old width.
                ViewWidth = userControl.Width;
            }
        }

        /// <summary>
        /// The slot indexes the module holder list, so it must be a valid holder index when the
        /// module is built.
        /// </summary>
        protected ExpansionModuleViewModel(ushort slot, string catalog, string toolTip, int analogInputCount, 
            int analogOutputCount, int digitalInputCount, int digitalOutputCount,
            IExpansionViewModel expansionViewModel)
            :base(slot, catalog, toolTip, analogInputCount, analogOutputCount, digitalInputCount, digitalOutputCount,
            expansionViewModel.ModuleHolderViewModels[slot], expansionViewModel.MenuItemViewModels)
        {
            // Every module subscribes to one shared event and filters on its slot in the handler.
            ControllerModel.OnUpdateExpansionOutputs += OnUpdateExpansionOutputs;
        }

        private void OnUpdateExpansionOutputs(object sender, ExpansionOutputsEventArgs args)
        {
            // Updates for other slots are ignored.
            if (!Slot.Equals(args.Slot))
            {
                return;
            }

            OnUpdateOutput(args.Data);
            // The wire table is updated after the module outputs, so wired elements read the new
            // values.
            WireTableManagerInstance.OnUpdateOutputs();
        }

        /// <summary>
        /// Updates the inputs
        /// </summary>
        /// <param name="data">input data</param>
        /// <param name="index">input index</param>
        public override void UpdateInput(bool data, int index)
        {
            ControllerModel.SetExpansionInput(Slot, index, data);
        }

        /// <summary>
        /// Updates the inputs (unlike the above, but not overridden)
        /// </summary>
        public void UpdateInput(short data, int index)
        {
            ControllerModel.SetExpansionInput(Slot, index, data);
        }

        /// <summary>
        /// Updates the outputs (override for specific functionality)
        /// </summary>
        /// <param name="data">The data from controller model</param>
        protected virtual void OnUpdateOutput(List<short> data)
        {
        }
        /// <summary>
        /// Update IO names(tool tips) of the expansion module by slot, 
        /// because the slot will be changed when its siblings are removed 
        /// </summary>
        public void UpdateIOsToolTipBySlot()
        {
            // Pushes the current slot to every IO so their names follow slot changes.
            foreach (IWireableElementViewModel io in IOViewModels)
            {
                io.Slot = Slot;
            }
        }
    }
}
