/*
 * Declares the WCF service contract that CommandsManager implements; every operation listed is
 * callable by clients and is forwarded to one of its delegates.
 */
using Simulator.Service.DataContract;
using System.ServiceModel;
using System;
using System.Collections.Generic;

namespace Simulator.Service
{
    [ServiceContract()]
    public  interface ICommandsManager
    {
        [OperationContract]
        PowerOnFeedback PowerOn();

        [OperationContract]
        PowerOffFeedback PowerOff();

        [OperationContract]
        ResetFeedback Reset();

        [OperationContract]
        SetModeFeedback SetControllerMode(Mode mode);

        /// <summary>
        /// Returns nothing, so a client cannot tell whether an exit handler ran.
        /// </summary>
        [OperationContract]
        void SetExitSimulator();

        [OperationContract]
        Mode GetControllerMode();

        [OperationContract]
        PowerStatus GetControllerPowerStatus();

        /// <summary>
        /// Unlike the enum queries, these two surface a missing handler as a service fault rather
        /// than as an Exception value.
        /// </summary>
        [OperationContract]
        UInt16 GetControllerFaultCode();

        [OperationContract]
        String GetControllerFaultDescription();

        [OperationContract]
        void SimulatorSetModules(List<ModuleInfo> infos);

        [OperationContract]
        void SetSimulatorFront(Boolean isEnabledForMinimize);
    }
}
