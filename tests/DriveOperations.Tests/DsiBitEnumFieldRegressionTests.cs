using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using Xunit;
using static DriveModel.Tests.DrivePackage;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The bit field cell of the parameter components (part 023) on a bit parameter of a DSI drive
    /// file whose maximum (0xFFFF scaled by 2) needs 17 bits, so the editor offers bit 16. The drive
    /// is of another version than the collection's DSI drive, as the loader keeps each version's
    /// database in the machine's store.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DsiBitEnumFieldRegressionTests
    {
        private const string Dsi = "LORLEVEX.Model.DSI";
        private const string DsiId = "T3-S2-B1-F2E-G1-M1-m2-";
        private const string DsiParameters = "e7e0131f-e8b3-45c8-aba4-2882ab5f5650";
        private const string DsiDisplayLanguage = "6114e665-3bdc-4c0c-b0dc-d6cb5115b81f";
        private readonly DriveFilesWithGroups m_files;

        public DsiBitEnumFieldRegressionTests(DriveFilesWithGroups files)
        {
            m_files = files;
        }

        /// <summary>The parameter list around the cell, idle: every call answers its type's default.</summary>
        private sealed class Idle<T> : RealProxy
        {
            public Idle() : base(typeof(T)) { }

            public static T Make() => (T)new Idle<T>().GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object value = type == typeof(IParameters) ? Idle<IParameters>.Make()
                    : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ABitAbove15IsRefusedRatherThanDropped()
        {
            string language = "E_" + Convert.ToBase64String(new Guid(DsiDisplayLanguage).ToByteArray());
            string file = Path.Combine(m_files.Folder, "dsi-bits.iuux");
            File.WriteAllBytes(file, Package(
                ("_Header.xml", Text(Part(DsiId, Dsi + ".Node.DsiNode", Dsi, "_Header", "<FileName>dsi-bits.iuux</FileName>",
                    "<Ports><PortX PortNum=\"0\" RealIndex=\"0\" /></Ports>"))),
                ("DatabaseData/Database_0/D_0000F02E.iudx", Package(
                    ("_Header.xml", Text(Part(DsiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header", "<FileName>D_0000F02E.iudx</FileName>", ""))),
                    ("28b56e22-1679-4f27-807c-65a59dde6a33.xml", Text(Part(DsiId, Dsi + ".DeviceInfo.DsiDeviceInfoClass", Dsi, "28b56e22-1679-4f27-807c-65a59dde6a33", "",
                        "<FamilyText>Demo DSI Drive</FamilyText><ConfigText>240V</ConfigText>"))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "",
                        "<Parameters><ParamX Num=\"1\" ParType=\"4\" MinMaxDflt=\"0,FFFF,0\" Scale=\"1,2,1,0\" /></Parameters>"))))),
                ("DatabaseData/Database_0/" + language + "/L_0.dlf", Package(
                    ("_Header.xml", Text(Part(DsiId, Dsi + ".DisplayLanguage.DsiDisplayLanguageClass", Dsi, "_Header",
                        "<FileName>L_0.dlf</FileName><DataGuid>" + DsiDisplayLanguage + "</DataGuid>", ""))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "",
                        "<Parameters><ParamX Num=\"1\" Name=\"Relay Out Sel\" /></Parameters>"))))),
                ("ModuleConfig/Module_0/D_0000F02E.iucx", Package(
                    ("_Header.xml", Text(Part(DsiId, "LORLEVEX.Model.Core.Module", "LORLEVEXModelCore", "_Header",
                        "<FileName>D_0000F02E.iucx</FileName><ModulePath2>Port_0</ModulePath2>", ""))),
                    (DsiParameters + ".xml", Text(Part(DsiId, Dsi + ".Parameters.DsiParametersClass", Dsi, DsiParameters, "",
                        "<Parameters><ParamX Num=\"1\" Value=\"0\" /></Parameters>")))))));

            using (INode node = m_files.Load(file))
            {
                var item = (IDsiParameterItemEnum)((IDsiModule)node.PrimaryModule).Data.GetValue<IDsiParametersClass>().Items[1];
                var cell = new DsiParameterBitEnumField(Idle<IParameterData>.Make(), item, item.ScaledValue);
                Assert.False(cell.IsReadOnly);
                Assert.Equal(0x10000UL, ((ParameterCellBitEnumField)cell.EditViewModel).Mask & 0x10000UL);

                Result result;
                Assert.True(cell.Validate(0x5UL, out result));
                // Bit 16 set: the drive's 16-bit value cannot hold it.
                Assert.False(cell.Validate(0x10005UL, out result));
            }
        }
    }
}
