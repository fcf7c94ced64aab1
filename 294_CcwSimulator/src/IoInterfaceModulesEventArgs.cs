/*
 * Carries the plug-in and expansion module lists plus the embedded input and output models;
 * InterfaceFileManager copies all four into its own model on each config update.
 */
using System;
using System.Collections.Generic;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public class IoInterfaceModulesEventArgs : EventArgs
    {
        /// <summary>
        /// UPM view models
        /// </summary>
        public List<IModuleViewModel> UpmViewModels { get; set; }

        public List<IModuleViewModel> ExpansionModuleViewModels { get; set; }

        public IInputsOutputsViewModel EmbeddedInputsModel { get; set; }

        public IInputsOutputsViewModel EmbeddedOutputModel { get; set; }
    }
}
