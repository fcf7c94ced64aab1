/*
 * Classifies modules: maps a nullable product type to a PluginCategory, and tests a module's
 * identity against fixed memory and Ethernet module IDs or the DigitalIO category. The three
 * predicates throw an ArgumentException for a null module or identity before reading the identity.
 */
using TORLELIX.ModelInterface.Common;
using System;

namespace TORLELIX.ModuleExtensionInterface
{
    public static class ModuleUtil
    {
        /// <summary>
        /// Reads Identity.ProductType and delegates to the overload below.
        /// </summary>
        public static PluginCategory GetModuleCategory(IModule module)
        {
            return GetModuleCategory(module.Identity.ProductType);
        }

        /// <summary>
        /// Null and unrecognized values fall back to Specialty; only 7 gives DigitalIO and 12 gives
        /// Communication, so productType 12 returns Communication.
        /// </summary>
        public static PluginCategory GetModuleCategory(ushort? productType)
        {
            if (productType == null)
            {
                return PluginCategory.Specialty;
            }
            else if (PluginDefConsts.DigitalModuleProductTypeValue == productType.Value)
            {
                return PluginCategory.DigitalIO;
            }
            else if (PluginDefConsts.CommunicationModuleProductTypeValue == productType.Value)
            {
                return PluginCategory.Communication;
            }
            else
            {
                return PluginCategory.Specialty;
            }
        }


        public static bool IsMemoryModule(IModule module)
        {
            if (module == null || module.Identity == null)
            {
                throw new ArgumentException("The module or identity can't be null");
            }

            return module.Identity.ModuleID == ModuleConstants.MemoryModuleID;
        }

        public static bool IsDigitalModule(IModule module)
        {
            if (module == null || module.Identity == null)
            {
                throw new ArgumentException("The module or identity can't be null");
            }

            // Uses the identity's own Category property, not GetModuleCategory, so the result
            // depends on how the identity sets it.
            return module.Identity.Category == PluginCategory.DigitalIO;
        }

        /// <summary>
        /// An extension method, callable as module.IsEthernetModule(); the null check still runs.
        /// </summary>
        public static bool IsEthernetModule(this IModule module)
        {
            if (module == null || module.Identity == null)
            {
                throw new ArgumentException("The module or identity can't be null");
            }

            return module.Identity.ModuleID == ModuleConstants.EthernetModuleID;
        }
    }
}
