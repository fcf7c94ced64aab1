using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EvvoLor.Loader;
using Softing.OPCToolbox;
using Xunit;
using ZalveLia.OPC.DA;

namespace Opc.Tests
{
    /// <summary>
    /// How the server builds its address space: the project load command, the network
    /// configuration file it takes the resources from, the database version that chooses the
    /// source, and the item ids a client may use.
    /// </summary>
    [Collection("opc server")]
    public class AddressSpaceRuleTests
    {
        private const int InvalidItemId = unchecked((int)0xC0040008);
        private readonly OpcServerFixture server_;

        public AddressSpaceRuleTests(OpcServerFixture server)
        {
            server_ = server;
        }

        [Fact]
        public void LoadCommandTakesOptionsInAnyOrderAndDefaultsToAllSectionsOnTic()
        {
            string path;
            uint mode, target;
            Assert.True(ProjectLoaderThread.TryParse("/p/Plant 1 --tt=0 --lm=2", out path, out mode, out target));
            Assert.Equal("/p/Plant 1", path);
            Assert.Equal(2u, mode);
            Assert.Equal(0u, target);

            Assert.True(ProjectLoaderThread.TryParse("\"/p/Plant1\"", out path, out mode, out target));
            Assert.Equal("/p/Plant1", path);
            Assert.Equal(3u, mode);
            Assert.Equal(1u, target);

            Assert.False(ProjectLoaderThread.TryParse(" --lm=3", out path, out mode, out target));
            Assert.False(ProjectLoaderThread.TryParse("/p/Plant1 --lm=all", out path, out mode, out target));
            Assert.False(ProjectLoaderThread.TryParse("/p/Plant1 --xx=1", out path, out mode, out target));
        }

        [Fact]
        public void NetworkConfigurationGivesEachResourceItsNetworkAndParameters()
        {
            List<ResourceDescriptor> example = Loader().ReadResources(File.ReadAllBytes(Path.Combine(OpcServerFixture.ExampleProject, "NetworkConf.xtc")));
            ResourceDescriptor res1 = Assert.Single(example);
            Assert.Equal(1, res1.ResNumber);
            Assert.Equal("Config1", res1.ConfigName);
            Assert.Equal("Res1", res1.ResName);
            Assert.Equal("CIPNetwork", res1.NetworkName);
            Assert.Equal(new[] { "" }, res1.IpAddresses);

            byte[] file = NetworkFile(
                new[] { Resource(2, "Cfg", "R2", "ETCP", "IP=10.0.0.1;IP=10.0.0.2", ""),
                        Resource(3, "Cfg", "R3", "ISARSI1", "RsiAddress=5", "Port=COM2;BaudRate=19200;Parity=Even;StopBit=2;HardwareFlowControl=TRUE") });
            List<ResourceDescriptor> resources = Loader().ReadResources(file);
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, resources[0].IpAddresses);
            Assert.True(resources[0].IsFailoverProject);
            Assert.Equal("COM2", resources[1].RsiParameter.port);
            Assert.Equal(19200u, resources[1].RsiParameter.baudrate);
            Assert.Equal('E', resources[1].RsiParameter.parity);
            Assert.Equal(2, resources[1].RsiParameter.stopbit);
            Assert.True(resources[1].RsiParameter.flowcontrol);
            Assert.Equal(5, resources[1].TargetRsiAddress);

            Assert.Throws<InvalidDataException>(() => Loader().ReadResources(file.Take(40).ToArray()));
        }

        [Fact]
        public void DatabaseVersionComparesNumberByNumber()
        {
            var gate = new ProjectDataBaseVersion("5.30.09");
            Assert.Equal(0, new ProjectDataBaseVersion("5.30.9").CompareTo(gate));
            Assert.True(new ProjectDataBaseVersion("5.30.10").CompareTo(gate) > 0);
            Assert.True(new ProjectDataBaseVersion("5.31").CompareTo(gate) > 0);
            Assert.True(new ProjectDataBaseVersion("5.4").CompareTo(gate) < 0);
            Assert.Throws<FormatException>(() => new ProjectDataBaseVersion("5.x"));
        }

        [Fact]
        public void ItemIdsIgnoreCaseAndBitsOfAVariableStayWithinItsType()
        {
            Assert.Equal(ResultCode.S_OK, server_.LoadProject(OpcServerFixture.ExampleProject));
            Assert.Equal(EnumQuality.GOOD, server_.ReadFromController("PLANT1.Config1.RES1.Speed").Value.Quality);
            ReadResult bit = server_.ReadFromController("plant1.config1.res1.speed.31");
            Assert.Equal(ResultCode.S_OK, bit.Result);
            Assert.Equal(EnumQuality.GOOD, bit.Value.Quality);
            Assert.Equal(false, bit.Value.Data);
            Assert.Equal(InvalidItemId, server_.Read("plant1.config1.res1.speed.32").Result);
            Assert.Equal(InvalidItemId, server_.Read("plant1.config1.res1").Result);
        }

        [Fact]
        public void ProjectFolderWithoutProjectFilesIsNotLoaded()
        {
            string empty = Path.Combine(Path.GetTempPath(), "opc-tests-empty-project");
            Directory.CreateDirectory(empty);
            Assert.Equal(ResultCode.E_FAIL, server_.LoadProject(empty));
            // A failed load is not remembered as a loaded project.
            Assert.Equal(ResultCode.E_FAIL, server_.LoadProject(empty));
            Assert.Equal(ResultCode.E_FAIL, server_.LoadProject(Path.Combine(empty, "missing") + " --lm=3"));
            Assert.Equal(ResultCode.E_FAIL, server_.LoadProject("\"\" --lm=3"));
        }

        private static NetworkConfigFileLoader Loader()
        {
            return new NetworkConfigFileLoader(log4net.LogManager.GetLogger(typeof(AddressSpaceRuleTests)), new ParamContainer(), null, TargetType.VmTic, new IsaRsiParameterTableList());
        }

        private static string[] Resource(ushort number, string config, string name, string network, string connection, string networkParameters)
        {
            return new[] { number.ToString(), config, name, network, connection, networkParameters };
        }

        /// <summary>A network configuration file laid out as NetworkConfigFileLoader reads it.</summary>
        private static byte[] NetworkFile(string[][] resources)
        {
            var text = new List<byte>();
            int textStart = 12 + resources.Length * (24 + 20);
            Func<string, bool, uint> put = (value, terminated) =>
            {
                uint offset = (uint)(textStart + text.Count);
                text.AddRange(Encoding.ASCII.GetBytes(value));
                if (terminated)
                    text.Add(0);
                return offset;
            };
            var entries = new List<byte>();
            var drivers = new List<byte>();
            int driverStart = 12 + resources.Length * 24;
            for (int i = 0; i < resources.Length; i++)
            {
                string[] r = resources[i];
                uint driver = (uint)(driverStart + i * 20);
                entries.AddRange(BitConverter.GetBytes(ushort.Parse(r[0])));
                entries.AddRange(BitConverter.GetBytes((ushort)0));
                entries.AddRange(BitConverter.GetBytes(driver));
                entries.AddRange(BitConverter.GetBytes(put(r[4], false)));
                entries.AddRange(BitConverter.GetBytes((uint)r[4].Length));
                entries.AddRange(BitConverter.GetBytes(put(r[1], true)));
                entries.AddRange(BitConverter.GetBytes(put(r[2], true)));
                drivers.AddRange(BitConverter.GetBytes(put(r[3], true)));
                drivers.AddRange(BitConverter.GetBytes(put(r[5], false)));
                drivers.AddRange(BitConverter.GetBytes(0u));
                drivers.AddRange(BitConverter.GetBytes((uint)r[5].Length));
                drivers.AddRange(BitConverter.GetBytes(0u));
            }
            var file = new List<byte>();
            file.AddRange(BitConverter.GetBytes(8u));
            file.AddRange(BitConverter.GetBytes(0u));
            file.AddRange(BitConverter.GetBytes((ushort)resources.Length));
            file.AddRange(BitConverter.GetBytes((ushort)12));
            file.AddRange(entries);
            file.AddRange(drivers);
            file.AddRange(text);
            return file.ToArray();
        }
    }
}
