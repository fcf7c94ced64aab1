using System.ServiceModel;
using SELDALOR.SimulatorManager.Vsx;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using Xunit;
using Client = SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference;
using Sim = Simulator.Service;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The simulator commands (140) without the IDE: the command client the package builds from
    /// its configuration, and the project checks before modules are sent to the simulator.
    /// </summary>
    public class SimulatorCommandsTests
    {
        // The job: the client from the package's configuration powers on the simulator's
        // service (245) and reads the power status back, as the toolbar's commands do.
        [Fact]
        public void PackageClientPowersOnTheSimulatorService()
        {
            var utilities = new SimulatorManagerUtilities();
            bool powered = false;
            var service = new Sim.CommandsManager(utilities.CcwShellProcessID)
            {
                CallSimulatorPowerOn = () => { powered = true; return Sim.DataContract.PowerOnFeedback.SuccessPowerOn; },
                CallGetControllerPowerStatus = () => powered ? Sim.DataContract.PowerStatus.PowerOn : Sim.DataContract.PowerStatus.PowerOff,
            };
            var client = (ClientBase<Client.ICommandsManager>)utilities.GetCommandsManagerClient();
            var host = new ServiceHost(service, client.Endpoint.Address.Uri);
            host.AddServiceEndpoint(typeof(Sim.ICommandsManager), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                var commands = (Client.ICommandsManager)client;
                Assert.Equal(Client.PowerStatus.PowerOff, commands.GetControllerPowerStatus());
                Assert.Equal(Client.PowerOnFeedback.SuccessPowerOn, commands.PowerOn());
                Assert.Equal(Client.PowerStatus.PowerOn, commands.GetControllerPowerStatus());
            }
            finally
            {
                host.Abort();
            }
        }

        // Modules go to the simulator only when the expansion slots have no gap; a project
        // without expansion modules passes.
        [Fact]
        public void ExpansionModulesMustBeContiguous()
        {
            var utilities = new SimulatorManagerUtilities();
            var device = (DeviceInfo)DeviceInfo.Instance;
            Assert.True(utilities.ValidateExpansionMduleContinuity());

            var expansion = new ExpansionIOConfig();
            foreach (uint slot in new uint[] { 1, 3 })
            {
                var module = new IOObjectExpansion();
                module.ConfigElement.ModuleID = ExpansionIOConfig.GetNEOModuleID(slot);
                expansion.ExpansionIOConfigs.Add(module);
            }
            device.WorkingConfiguration.Add(expansion);
            try
            {
                Assert.False(utilities.ValidateExpansionMduleContinuity());
                ((IOObjectExpansion)expansion.ExpansionIOConfigs[1]).ConfigElement.ModuleID = ExpansionIOConfig.GetNEOModuleID(2);
                Assert.True(utilities.ValidateExpansionMduleContinuity());
            }
            finally
            {
                device.WorkingConfiguration.Remove(expansion);
            }
        }
    }
}
