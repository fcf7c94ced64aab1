/*
 * Detects whether any output point has changed value since the last check, keeping a positional
 * cache of earlier values. Outputs are visited in a fixed order: embedded outputs first, then user
 * plugin modules, then expansion modules. Each point whose IOType is Output gets the next index
 * into the cache.
 */
using System.Collections.Generic;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public class ModulesConfigModel : IModulesConfigModel
    {
        /// <summary>
        /// One cached value per output point, by visiting order. The list only grows, and an entry
        /// is overwritten when its point's value differs.
        /// </summary>
        private readonly List<object> values = new List<object>();

        public IInputsOutputsViewModel EmbeddedInputs { get; set; }
        public IInputsOutputsViewModel EmbeddedOutputs { get; set; }
        public List<IModuleViewModel> ExpansionModules { get; set; }
        public List<IModuleViewModel> UserPluginModules { get; set; }

        public bool IsOutputsUpdated()
        {
            // The first call, with an empty cache, always reports an update.
            bool isUpdated = values.Count == 0;
            int index = 0;
            // The non-short-circuit |= makes every point get checked and cached, even after a
            // change has been found.
            isUpdated |= GetIsPointsUpdated(EmbeddedOutputs.IOButtonModels, ref index);
            foreach (var module in UserPluginModules)
            {
                // Null module slots are skipped and take no index.
                if (module != null)
                {
                    isUpdated |= GetIsPointsUpdated(module.GetWireableElements(), ref index);
                }
            }
            foreach (var module in ExpansionModules)
            {
                if (module != null)
                {
                    isUpdated |= GetIsPointsUpdated(module.GetWireableElements(), ref index);
                }
            }
            return isUpdated;
        }

        /// <summary>
        /// The shared index is passed by ref so that numbering continues across modules. For
        /// example, 4 embedded outputs use 0 to 3, and the first plugin output gets 4.
        /// </summary>
        private bool GetIsPointsUpdated(List<IWireableElementViewModel> points, ref int index)
        {
            bool isUpdated = false;
            foreach (var point in points)
            {
                if (point.IOType == IOType.Output)
                {
                    isUpdated |= GetIsPointUpdated(point, index++);
                }
            }
            return isUpdated;
        }

        private bool GetIsPointUpdated(IWireableElementViewModel point, int index)
        {
            bool isUpdated = false;
            // An index past the end of the cache means a point not seen before; its value is
            // appended and counted as a change.
            if (values.Count <= index)
            {
                isUpdated = true;
                values.Add(point.Value);
            }
            else if (!values[index].Equals(point.Value))
            {
                isUpdated = true;
                values[index] = point.Value;
            }
            return isUpdated;
        }
    }
}
