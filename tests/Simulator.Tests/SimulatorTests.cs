using System.IO;
using System.Net;
using System.Threading;
using Ccw.Simulator;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Factory;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Model;
using Ccw.Simulator.Service;
using OptimusWrapper;
using Simulator.Service.DataContract;
using Xunit;

namespace Simulator.Tests
{
    /// <summary>
    /// The simulated controller (294) without its window: the one controller model of the process
    /// over the engine, off and with its key switch undefined before each test.
    /// </summary>
    public class SimulatorTests
    {
        private readonly IControllerModel model = Micro800ControllerModel.Instance;

        public SimulatorTests()
        {
            if (model.IsPowerOn)
            {
                model.PowerOff();
            }
            model.SwitchMode = ControllerSwitch.Undefined;
            // The window selects an address of this machine at start.
            model.SelectedIp = IPAddress.Loopback;
        }

        // The workbench's commands as the simulator's service answers them: power on, Run mode
        // (the engine follows the key switch), then power off.
        [Fact]
        public void ServicePowersTheControllerOnAndRunsIt()
        {
            var service = new SimulatorServiceManager();
            Assert.Equal(PowerStatus.PowerOff, service.GetControllerPowerStatus());
            Assert.Equal(PowerOnFeedback.SuccessPowerOn, service.SimulatorPowerOn());
            Assert.Equal(PowerOnFeedback.AlreadyPowerOn, service.SimulatorPowerOn());
            Assert.Equal(SetModeFeedback.SuccessSetMode, service.SetControlelrStatus(Mode.Run));
            Assert.Equal(Mode.Run, service.GetControllerMode());
            Assert.Equal(OperationModeEnum.Run, Optimus.Mode);
            Assert.Equal(PowerOffFeedback.SuccessPowerOff, service.SimulatorPowerOff());
            Assert.Equal(PowerStatus.PowerOff, service.GetControllerPowerStatus());
        }

        // The I/O wire table: an output wired to an input drives it when the running controller
        // writes the output, at once or after the wire's delay.
        [Fact]
        public void WiredOutputsDriveTheirInputs()
        {
            var node = new ControllerStructureLoader().GetControllerStructureNode();
            var controller = (IControllerViewModel)ViewFactoryProducer.GetFactory<ControllerViewFactory>().CreateViewModel(node);
            controller.InitialConfigurations();
            File.WriteAllText((ConfigurationFileManager.PathGuiFolder + "\\WireTable.ccwwt").Replace('\\', '/'),
                "<WireTable>" +
                "<WireInfo><Output>_IO_EM_DO_00</Output><Input>_IO_EM_DI_00</Input><Delay>0</Delay><Description>Pump</Description></WireInfo>" +
                "<WireInfo><Output>_IO_EM_DO_01</Output><Input>_IO_EM_DI_01</Input><Delay>300</Delay><Description>Valve</Description></WireInfo>" +
                "</WireTable>");
            WireTableManager.Instance.InitWireTableRecords(controller);
            model.SelectedIp = IPAddress.Loopback;
            model.PowerOn();
            model.SetSwitchMode(Mode.Run);
            try
            {
                Assert.False(Optimus.GetInputBit(0));
                Optimus.WriteOutputs(0x0003, 0);
                for (int i = 0; i < 50 && !(Optimus.GetInputBit(0) && Optimus.GetInputBit(1)); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(Optimus.GetInputBit(0));
                Assert.True(Optimus.GetInputBit(1));
                Assert.False(Optimus.GetInputBit(2));
            }
            finally
            {
                WireTableManager.Instance.StopDelayProcess();
                model.PowerOff();
            }
        }
    }
}
