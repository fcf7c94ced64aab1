using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;

namespace Acf.Tests
{
    /// <summary>
    /// A project's breakpoints file, in the form AcfBreakpointManager.Save writes it (element id,
    /// location, name for each breakpoint), read by Load when the project opens.
    /// </summary>
    public class BreakpointFileRegressionTests
    {
        [Serializable]
        private sealed class ElementId : AcfPersistId
        {
            public static int Binds;
            public object Detail;

            public override IAcfElement BindCore(IAcfLibrary root)
            {
                Binds++;
                return null;
            }
        }

        private static int Load(object detail)
        {
            string file = Path.GetTempFileName();
            try
            {
                using (var stream = File.Open(file, FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, new ElementId { Detail = detail });
                    formatter.Serialize(stream, new AcfLocation(3, 7));
                    formatter.Serialize(stream, "Breakpoint1");
                }
                ElementId.Binds = 0;
                new AcfBreakpointManager(null).Load(new FileInfo(file));
                return ElementId.Binds;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ABreakpointIsBoundToTheElementItsFileNames()
        {
            Assert.Equal(1, Load(7));
        }

        [Fact]
        public void ABreakpointFileHoldingATypeSaveNeverWritesIsNotRead()
        {
            Assert.Equal(0, Load(new DirectoryInfo(Path.GetTempPath())));
        }
    }
}
