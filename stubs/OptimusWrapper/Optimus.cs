// Stand-in for OptimusWrapper, the managed wrapper of the Micro800 controller engine that the
// simulator window runs. The engine (a controller: it runs the downloaded program and serves the
// workbench on port 44818) is not rebuilt here. This plain stand-in keeps what the simulator's code
// hands it (power, key switch, file folders, IP, module lists, input values), derives the operating
// mode from the key switch and reports it through the same events as the engine. It runs no
// program, so outputs change only when something writes them through WriteOutputs.
using System;
using System.Collections.Generic;
using System.IO;

namespace OptimusWrapper
{
    /// <summary>The engine's return codes; Success is the only one the simulator tests for.</summary>
    public enum MethodResult
    {
        Success = 0,
        Fail = 1
    }

    /// <summary>The engine's operating modes as it reports them in a mode change.</summary>
    public static class OperationModeEnum
    {
        public const ushort Configuration = 0;
        public const ushort Run = 1;
    }

    public static class Optimus
    {
        // Key switch positions as the simulator sends them (its ControllerSwitch values).
        private const ushort SwitchProgram = 0;
        private const ushort SwitchRun = 1;

        private static readonly object Sync = new object();
        private static ushort switchPosition = 0xFF;
        private static ushort mode = OperationModeEnum.Configuration;
        private static uint inputs;
        private static readonly Dictionary<ushort, string> Upms = new Dictionary<ushort, string>();
        private static readonly Dictionary<string, object> ModuleInputs = new Dictionary<string, object>();

        public static event Action<ushort, ushort> evUpdateOutputs;
        public static event Action<string, int> evUpdateStatus;
        public static event Action<bool> evSystemReady;
        public static event Action<ushort, ushort> evModeChange;
        public static event Action<ushort> evFaultHandler;
        public static event Action<ushort, List<short>> evUpdateExpansionOutputs;
        public static event Action<ushort, List<ushort>> evUpdateUpmOutputs;

        public static bool IsPowerOn { get; private set; }

        /// <summary>The operating mode (an OperationModeEnum value).</summary>
        public static ushort Mode { get { return mode; } }

        public static ushort ControllerId { get; private set; }
        public static string ProjectFolder { get; private set; }
        public static string FramFolder { get; private set; }
        public static uint IpAddress { get; private set; }
        public static string[] ExpansionModules { get; private set; } = new string[0];

        public static int SetProjectFilePathFromGui(string folder)
        {
            return SetFolder(folder, f => ProjectFolder = f);
        }

        public static int SetFramFilePathFromGui(string folder)
        {
            return SetFolder(folder, f => FramFolder = f);
        }

        private static int SetFolder(string folder, Action<string> keep)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return (int)MethodResult.Fail;
            }

            keep(folder);
            return (int)MethodResult.Success;
        }

        public static int SetIPs(uint ip, uint subnetMask, uint gateway, ulong macAddress)
        {
            if (ip == 0)
            {
                return (int)MethodResult.Fail;
            }

            IpAddress = ip;
            return (int)MethodResult.Success;
        }

        public static void Start(ushort controllerId)
        {
            lock (Sync)
            {
                if (IsPowerOn)
                {
                    return;
                }

                ControllerId = controllerId;
                IsPowerOn = true;
            }

            RaiseStatus("POWERLED", 1);
            if (evSystemReady != null)
            {
                evSystemReady(true);
            }

            ApplySwitch();
        }

        public static void Stop()
        {
            lock (Sync)
            {
                if (!IsPowerOn)
                {
                    return;
                }

                IsPowerOn = false;
                // A controller that is off has no mode to report; it starts again from program mode.
                mode = OperationModeEnum.Configuration;
            }

            RaiseStatus("RUNLED", 0);
            RaiseStatus("POWERLED", 0);
        }

        /// <summary>Turns the key switch; a powered controller follows Run and Program, Remote keeps the mode.</summary>
        public static void SetSwitch(ushort position)
        {
            switchPosition = position;
            if (IsPowerOn)
            {
                ApplySwitch();
            }
        }

        private static void ApplySwitch()
        {
            if (switchPosition == SwitchRun)
            {
                ChangeMode(OperationModeEnum.Run);
            }
            else if (switchPosition == SwitchProgram)
            {
                ChangeMode(OperationModeEnum.Configuration);
            }
        }

        private static void ChangeMode(ushort newMode)
        {
            ushort oldMode = mode;
            if (oldMode == newMode)
            {
                return;
            }

            mode = newMode;
            RaiseStatus("RUNLED", newMode == OperationModeEnum.Run ? 1 : 0);
            if (evModeChange != null)
            {
                evModeChange(oldMode, newMode);
            }
        }

        private static void RaiseStatus(string name, int value)
        {
            if (evUpdateStatus != null)
            {
                evUpdateStatus(name, value);
            }
        }

        public static void SetInputBit(int index, bool state)
        {
            uint bit = 1u << index;
            inputs = state ? inputs | bit : inputs & ~bit;
        }

        /// <summary>An embedded input as it was last set.</summary>
        public static bool GetInputBit(int index)
        {
            return (inputs & (1u << index)) != 0;
        }

        public static void SetUpmInput(ushort slot, int index, ushort data)
        {
            ModuleInputs["U" + slot + "." + index] = data;
        }

        public static void SetUpmInput(ushort slot, int index, bool data)
        {
            ModuleInputs["U" + slot + "." + index] = data;
        }

        public static void SetExpansionInput(ushort slot, int index, short data)
        {
            ModuleInputs["E" + slot + "." + index] = data;
        }

        public static void SetExpansionInput(ushort slot, int index, bool data)
        {
            ModuleInputs["E" + slot + "." + index] = data;
        }

        public static void AddUpm(ushort slot, string catalog)
        {
            Upms[slot] = catalog;
        }

        public static void RemoveUpm(ushort slot)
        {
            Upms.Remove(slot);
        }

        public static void ConfigExpansionModules(string[] catalogs)
        {
            ExpansionModules = catalogs ?? new string[0];
        }

        /// <summary>
        /// The embedded output words as the controller's program would write them; the stand-in
        /// runs no program, so a driver writes them here and the engine reports them.
        /// </summary>
        public static void WriteOutputs(ushort word1, ushort word2)
        {
            if (evUpdateOutputs != null)
            {
                evUpdateOutputs(word1, word2);
            }
        }
    }
}
