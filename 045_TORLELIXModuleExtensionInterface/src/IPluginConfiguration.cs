/*
 * Manages which module sits in each slot: lists the modules a slot supports, adds or removes a
 * module by slot and module ID, and stores a debounce value per slot and terminal.
 */
using System;
using System.Collections.Generic;

namespace TORLELIX.ModuleExtensionInterface
{
    public interface IPluginConfiguration
    {
        List<IModule> GetSupportedModules(int slotIndex);

        IModule GetSupportedModule(ushort moduleId);

        IModule GetModule(int slotIndex);

        void AddModule(int slotIndex, ushort moduleID);

        void RemoveModule(int slotIndex);

        bool CheckMaxNumOfModule(IModule module);

        void SetDebounceValue(int slotIndex, byte terminalNumber, ushort debounceValue);

        ushort GetDebounceValue(int slotIndex, byte terminalNumber);

        void Clear();

        /// <summary>
        /// Both events use PluginEventArgs, which carries a slot index and a module.
        /// </summary>
        event EventHandler<PluginEventArgs> ModuleAddedEvent;

        event EventHandler<PluginEventArgs> ModuleRemovedEvent;
    }
}
