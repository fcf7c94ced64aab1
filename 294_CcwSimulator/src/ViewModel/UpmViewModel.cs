/*
 * Base class for plug-in module view models. The constructor hands ModuleViewModel the holder for
 * this slot and the shared menu items from the controller view model, and subscribes to the
 * model's output updates. Input changes are sent to ControllerModel tagged with this module's
 * slot. Output updates are filtered by slot, passed to OnUpdateOutput, and then the wire table is
 * told to refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public abstract class UpmViewModel : ModuleViewModel, IUpmViewModel
    {
        /// <summary>
        /// Starts as the shared WireTableManager.Instance and can be replaced through
        /// WireTableManagerInstance.
        /// </summary>
        private IWireTableManager wireTableManager = WireTableManager.Instance;

        #region members

        public override UIElement ModuleView { get; set; }

        public IWireTableManager WireTableManagerInstance
        {
            protected get { return wireTableManager; }
            set { wireTableManager = value; }
        }

        #endregion members

        #region constructor

        /// <summary>
        /// controllerViewModel.UpmHolderViewModels must already hold an entry at index slot, or the
        /// list indexer throws.
        /// </summary>
        protected UpmViewModel(ushort slot, string catalog, string toolTip, int analogInputCount, int analogOutputCount, int digitalInputCount, int digitalOutputCount, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, analogInputCount, analogOutputCount, digitalInputCount, digitalOutputCount, controllerViewModel.UpmHolderViewModels[slot], controllerViewModel.MenuItemViewModels)
        {
            ControllerModel.OnUpdateUpmOutputs += OnUpdateUpmOutputs;
        }

        #endregion constructor

        public override void UpdateInput(bool data, int index)
        {
            ControllerModel.SetUpmInput(Slot, index, data);
        }

        public void UpdateInput(ushort data, int index)
        {
            ControllerModel.SetUpmInput(Slot, index, data);
        }

        private void OnUpdateUpmOutputs(object sender, UpmOutputsEventArgs args)
        {
            // Every module receives every update. For example, an update for slot 2 is ignored by
            // the module in slot 1.
            if (!Slot.Equals(args.Slot))
            {
                return;
            }

            OnUpdateOutput(args.Data);
            WireTableManagerInstance.OnUpdateOutputs();
        }

        /// <summary>
        /// Does nothing by default, which is what input-only modules rely on.
        /// </summary>
        protected virtual void OnUpdateOutput(List<ushort> data)
        {
        }
    }
}
