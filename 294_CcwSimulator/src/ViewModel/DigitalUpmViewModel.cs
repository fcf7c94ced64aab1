/*
 * Base class for plug-in modules with digital points. It adds GetOutputs, which splits a 16-bit
 * output word into one flag per bit, for use in subclasses' OnUpdateOutput.
 */
using System.Collections.Generic;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public abstract class DigitalUpmViewModel : UpmViewModel
    {
        private const ushort Mask = 0x01;
        private const ushort One = 0x0001;
        #region constructor

        protected DigitalUpmViewModel(ushort slot, string catalog, string toolTip, int analogInputCount, int analogOutputCount, int digitalInputCount, int digitalOutputCount, IControllerViewModel controllerViewModel)
            : base(slot, catalog, toolTip, analogInputCount, analogOutputCount, digitalInputCount, digitalOutputCount, controllerViewModel)
        {
        }

        #endregion constructor

        /// <summary>
        /// Lazily yields 16 flags, least significant bit first. For example, 0x0005 gives true,
        /// false, true, then thirteen false values.
        /// </summary>
        protected IEnumerable<bool> GetOutputs(ushort data)
        {
            for (int i = 0; i < 16; i++)
            {
                if (((ushort)(data >> i) & One) == One)
                {
                    yield return true;
                }
                else
                {
                    yield return false;
                }
            }
        }
    }
}
