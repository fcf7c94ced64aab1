namespace SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PowerOnFeedback", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum PowerOnFeedback {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyPowerOn,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessPowerOn,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailPowerOn,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MessageBlocked,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PowerOffFeedback", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum PowerOffFeedback {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyPowerOff,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessPowerOff,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailPowerOff,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MessageBlocked,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetFeedback", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum ResetFeedback {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessReset,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailReset,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MessageBlocked,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetModeFeedback", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum SetModeFeedback {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadySet,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessSetMode,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailSetMode,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MessageBlocked,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PowerStatus", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum PowerStatus {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PowerOn,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PowerOff,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Mode", Namespace="http://schemas.datacontract.org/2004/07/Simulator.Service.DataContract")]
    public enum Mode {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Run,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Remote,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Program,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SimulatorServiceReference.ICommandsManager")]
    public interface ICommandsManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/PowerOn", ReplyAction="http://tempuri.org/ICommandsManager/PowerOnResponse")]
        PowerOnFeedback PowerOn();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/PowerOn", ReplyAction="http://tempuri.org/ICommandsManager/PowerOnResponse")]
        System.Threading.Tasks.Task<PowerOnFeedback> PowerOnAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/PowerOff", ReplyAction="http://tempuri.org/ICommandsManager/PowerOffResponse")]
        PowerOffFeedback PowerOff();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/PowerOff", ReplyAction="http://tempuri.org/ICommandsManager/PowerOffResponse")]
        System.Threading.Tasks.Task<PowerOffFeedback> PowerOffAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/Reset", ReplyAction="http://tempuri.org/ICommandsManager/ResetResponse")]
        ResetFeedback Reset();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/Reset", ReplyAction="http://tempuri.org/ICommandsManager/ResetResponse")]
        System.Threading.Tasks.Task<ResetFeedback> ResetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetControllerMode", ReplyAction="http://tempuri.org/ICommandsManager/SetControllerModeResponse")]
        SetModeFeedback SetControllerMode(Mode mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetControllerMode", ReplyAction="http://tempuri.org/ICommandsManager/SetControllerModeResponse")]
        System.Threading.Tasks.Task<SetModeFeedback> SetControllerModeAsync(Mode mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetExitSimulator", ReplyAction="http://tempuri.org/ICommandsManager/SetExitSimulatorResponse")]
        void SetExitSimulator();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetExitSimulator", ReplyAction="http://tempuri.org/ICommandsManager/SetExitSimulatorResponse")]
        System.Threading.Tasks.Task SetExitSimulatorAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerMode", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerModeResponse")]
        Mode GetControllerMode();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerMode", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerModeResponse")]
        System.Threading.Tasks.Task<Mode> GetControllerModeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerPowerStatus", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerPowerStatusResponse")]
        PowerStatus GetControllerPowerStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerPowerStatus", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerPowerStatusResponse")]
        System.Threading.Tasks.Task<PowerStatus> GetControllerPowerStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerFaultCode", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerFaultCodeResponse")]
        ushort GetControllerFaultCode();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerFaultCode", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerFaultCodeResponse")]
        System.Threading.Tasks.Task<ushort> GetControllerFaultCodeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerFaultDescription", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerFaultDescriptionResponse")]
        string GetControllerFaultDescription();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/GetControllerFaultDescription", ReplyAction="http://tempuri.org/ICommandsManager/GetControllerFaultDescriptionResponse")]
        System.Threading.Tasks.Task<string> GetControllerFaultDescriptionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SimulatorSetModules", ReplyAction="http://tempuri.org/ICommandsManager/SimulatorSetModulesResponse")]
        void SimulatorSetModules(System.Collections.Generic.List<ModuleInfo> infos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SimulatorSetModules", ReplyAction="http://tempuri.org/ICommandsManager/SimulatorSetModulesResponse")]
        System.Threading.Tasks.Task SimulatorSetModulesAsync(System.Collections.Generic.List<ModuleInfo> infos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetSimulatorFront", ReplyAction="http://tempuri.org/ICommandsManager/SetSimulatorFrontResponse")]
        void SetSimulatorFront(bool isEnabledForMinimize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommandsManager/SetSimulatorFront", ReplyAction="http://tempuri.org/ICommandsManager/SetSimulatorFrontResponse")]
        System.Threading.Tasks.Task SetSimulatorFrontAsync(bool isEnabledForMinimize);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CommandsManagerClient : System.ServiceModel.ClientBase<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.ICommandsManager>, SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.ICommandsManager {
        
        public CommandsManagerClient() {
        }
        
        public CommandsManagerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CommandsManagerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommandsManagerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CommandsManagerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerOnFeedback PowerOn() {
            return base.Channel.PowerOn();
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerOnFeedback> PowerOnAsync() {
            return base.Channel.PowerOnAsync();
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerOffFeedback PowerOff() {
            return base.Channel.PowerOff();
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerOffFeedback> PowerOffAsync() {
            return base.Channel.PowerOffAsync();
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.ResetFeedback Reset() {
            return base.Channel.Reset();
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.ResetFeedback> ResetAsync() {
            return base.Channel.ResetAsync();
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.SetModeFeedback SetControllerMode(SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.Mode mode) {
            return base.Channel.SetControllerMode(mode);
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.SetModeFeedback> SetControllerModeAsync(SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.Mode mode) {
            return base.Channel.SetControllerModeAsync(mode);
        }
        
        public void SetExitSimulator() {
            base.Channel.SetExitSimulator();
        }
        
        public System.Threading.Tasks.Task SetExitSimulatorAsync() {
            return base.Channel.SetExitSimulatorAsync();
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.Mode GetControllerMode() {
            return base.Channel.GetControllerMode();
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.Mode> GetControllerModeAsync() {
            return base.Channel.GetControllerModeAsync();
        }
        
        public SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerStatus GetControllerPowerStatus() {
            return base.Channel.GetControllerPowerStatus();
        }
        
        public System.Threading.Tasks.Task<SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference.PowerStatus> GetControllerPowerStatusAsync() {
            return base.Channel.GetControllerPowerStatusAsync();
        }
        
        public ushort GetControllerFaultCode() {
            return base.Channel.GetControllerFaultCode();
        }
        
        public System.Threading.Tasks.Task<ushort> GetControllerFaultCodeAsync() {
            return base.Channel.GetControllerFaultCodeAsync();
        }
        
        public string GetControllerFaultDescription() {
            return base.Channel.GetControllerFaultDescription();
        }
        
        public System.Threading.Tasks.Task<string> GetControllerFaultDescriptionAsync() {
            return base.Channel.GetControllerFaultDescriptionAsync();
        }
        
        public void SimulatorSetModules(System.Collections.Generic.List<ModuleInfo> infos) {
            base.Channel.SimulatorSetModules(infos);
        }
        
        public System.Threading.Tasks.Task SimulatorSetModulesAsync(System.Collections.Generic.List<ModuleInfo> infos) {
            return base.Channel.SimulatorSetModulesAsync(infos);
        }
        
        public void SetSimulatorFront(bool isEnabledForMinimize) {
            base.Channel.SetSimulatorFront(isEnabledForMinimize);
        }
        
        public System.Threading.Tasks.Task SetSimulatorFrontAsync(bool isEnabledForMinimize) {
            return base.Channel.SetSimulatorFrontAsync(isEnabledForMinimize);
        }
    }
}
