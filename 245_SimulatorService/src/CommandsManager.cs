/*
 * Exposes the simulator's commands and controller queries as one WCF service object whose behavior
 * comes entirely from delegates the host assigns after construction. Each operation checks its
 * delegate and forwards the call. Enum-returning operations answer Exception when the delegate is
 * unset, while the others throw or do nothing. The constructor stores the process-wide Pid that
 * SimulatorAuthorizationManager compares against.
 */
using Simulator.Service;
using Simulator.Service.DataContract;
using System.Collections.Generic;
using System;
using System.ServiceModel;

namespace Simulator.Service
{
    /// <summary>
    /// One shared instance serves every client, so delegates assigned on it once apply to all
    /// callers.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CommandsManager : ICommandsManager
    {
        /// <summary>
        /// Static so SimulatorAuthorizationManager can read it without holding the instance; each
        /// constructor call overwrites it, so the last manager constructed sets the expected header
        /// value.
        /// </summary>
        public static int Pid;
        /// <summary>
        /// These stay null until the host assigns them, and each operation below checks its
        /// delegate before calling it.
        /// </summary>
        public Func<PowerOnFeedback> CallSimulatorPowerOn;
        public Func<PowerOffFeedback> CallSimulatorPowerOff;
        public Func<ResetFeedback> CallSimulatorReset;
        public Func<Mode, SetModeFeedback> CallSimulatorSetControllerMode;
        public Action CallSimulatorExit;

        /// <summary>
        /// Query delegates; the fault code and description types have no Exception value to fall
        /// back on, so their methods throw instead.
        /// </summary>
        public Func<Mode> CallGetControllerMode;
        public Func<PowerStatus> CallGetControllerPowerStatus;
        public Func<ushort> CallGetControllerFaultCode;
        public Func<string> CallGetControllerFaultDescription;
        public Action<List<ModuleInfo>> CallSetModulesInfo;
        public Action<Boolean> CallSetSimulatorFront;


        public CommandsManager(int pid)
        {
            Pid = pid;
        }

        public PowerOnFeedback PowerOn()
        {
            // An unassigned handler reaches the client as PowerOnFeedback.Exception rather than as
            // a fault; power-off, reset and set-mode follow the same pattern.
            if (CallSimulatorPowerOn == null)
            {
                return PowerOnFeedback.Exception;
            }

            return CallSimulatorPowerOn();
        }

        public PowerOffFeedback PowerOff()
        {
            if (CallSimulatorPowerOff == null)
            {
                return PowerOffFeedback.Exception;
            }

            return CallSimulatorPowerOff();
        }

        public ResetFeedback Reset()
        {
            if (CallSimulatorReset == null)
            {
                return ResetFeedback.Exception;
            }

            return CallSimulatorReset();
        }

        public SetModeFeedback SetControllerMode(Mode mode)
        {
            if (CallSimulatorSetControllerMode == null)
            {
                return SetModeFeedback.Exception;
            }

            return CallSimulatorSetControllerMode(mode);
        }

        public void SetExitSimulator()
        {
            // The operation returns nothing, so an unassigned exit handler makes the call a silent
            // no-op.
            if (CallSimulatorExit != null)
            {
                CallSimulatorExit();
            }
        }

        public Mode GetControllerMode()
        {
            if (CallGetControllerMode == null)
            {
                return Mode.Exception;
            }

            return CallGetControllerMode();
        }

        public PowerStatus GetControllerPowerStatus()
        {
            if (CallGetControllerPowerStatus == null)
            {
                return PowerStatus.Exception;
            }

            return CallGetControllerPowerStatus();
        }

        public ushort GetControllerFaultCode()
        {
            // ushort has no spare error value, so a missing handler is signalled by throwing.
            if (CallGetControllerFaultCode == null)
            {
                throw new NullReferenceException("CallGetControllerFaultCode is null");
            }

            return CallGetControllerFaultCode();
        }

        public string GetControllerFaultDescription()
        {
            if (CallGetControllerFaultDescription == null)
            {
                throw new NullReferenceException("CallGetControllerFaultDescription is null");
            }

            return CallGetControllerFaultDescription();
        }

        public void SimulatorSetModules(List<ModuleInfo> infos)
        {
            if (CallSetModulesInfo == null)
            {
                throw new NullReferenceException("CallGetControllerFaultDescription is null");
            }

            // The list is forwarded exactly as received, including a null or empty one; no copy is
            // made here.
            CallSetModulesInfo(infos);
        }

        public void SetSimulatorFront(Boolean isEnabledForMinimize)
        {
            if (CallSetSimulatorFront == null)
            {
                throw new NullReferenceException("CallSetSimulatorFront is null");
            }

            CallSetSimulatorFront(isEnabledForMinimize);
        }
    }
}
