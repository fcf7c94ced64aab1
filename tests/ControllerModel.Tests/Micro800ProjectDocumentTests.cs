using System;
using System.IO;
using LogicEngineStandIn;
using SELDALOR.Micro800CamLibrary;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The Micro800 project document (285) as the shell makes it, with its service provider: the
    /// project check when it opens, and the names of the I/O variables made from their wiring.
    /// </summary>
    public class Micro800ProjectDocumentTests
    {
        private sealed class Host : IServiceProvider
        {
            public object GetService(Type serviceType) { return null; }
        }

        // The job: a project opened for a controller the database doesn't know is refused (2), one
        // for a known controller with a sound project file passes (0), a damaged project file is
        // refused with its message (3).
        [Fact]
        public void TheProjectIsCheckedAgainstItsControllerAndFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Micro800ProjectDocumentTests");
            string message;
            int flag;
            try
            {
                Micro800CamLibrary document = HostShell.Instance.NewProject(Path.Combine(folder, "Unknown.xml"), "2080-LC99").Document;
                Assert.False(document.ValidateProject("22.0", out message, out flag));
                Assert.Equal(2, flag);

                document = HostShell.Instance.NewProject(Path.Combine(folder, "Known.xml"), "2080-LC50-24QWB").Document;
                document.ProjectFileValid = true;
                Assert.True(document.ValidateProject("22.0", out message, out flag));
                Assert.Equal(0, flag);

                document.ProjectFileValid = false;
                document.ValidateProjectMessage = "damaged";
                Assert.False(document.ValidateProject("22.0", out message, out flag));
                Assert.Equal(3, flag);
                Assert.Equal("damaged", message);
            }
            finally
            {
                HostShell.Instance.CloseProject();
                DeviceInfo.Instance.Uninitialize();
                ((DeviceInfo)DeviceInfo.Instance).WorkingConfiguration = new System.Collections.Generic.List<ICIPConfigObject>();
            }
        }

        // Embedded (below 100) and plug-in (100-199) addresses get the controller's names; an
        // address without a module number keeps the plain form.
        [Fact]
        public void IOVariablesAreNamedByTheirModuleRange()
        {
            var document = new Micro800CamLibrary(new Host());
            Assert.Equal("_IO_P2_DI_05", document.MakeNameFromWiringProtocol("%IX102.0.5"));
            Assert.Equal("_IO_EM_AO_03", document.MakeNameFromWiringProtocol("%QW1.0.3"));
            Assert.Equal("_IO_IX1_2", document.MakeNameFromWiringProtocol("%IX1.2"));
        }

        // The wiring of plug-in and expansion modules names each channel from its module's index,
        // direction, data type and channel: address and default variable name.
        [Fact]
        public void ModuleChannelsGetTheirAddressAndName()
        {
            string wiring, name;
            ExpansionIODevice.InitChannelName(Isa5Direction.Input, AcfStandardDataType.Bool, 201, 3, out wiring, out name, 201);
            Assert.Equal("%IX201.1.3", wiring);
            Assert.Equal("_IO_Expansion_1_Digital_Input_4", name);
            UPIODevice.InitChannelName(Isa5Direction.Output, AcfStandardDataType.Int, 102, 0, out wiring, out name, 102);
            Assert.Equal("%QW102.0.0", wiring);
            Assert.Equal("_IO_Plugin2_Analog_Output_1", name);
        }
    }
}
