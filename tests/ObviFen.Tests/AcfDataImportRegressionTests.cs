using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;
using ZalveLia.Acf.DataImport;

namespace ObviFen.Tests
{
    public class AcfDataImportRegressionTests
    {
        // An attached file whose content is still in memory is edited through the stream it opens:
        // a flush between writes, a second flush with nothing new, and a single-byte write all end
        // up in the content, in the order written.
        [Fact]
        public void WritesAroundFlushesAndSingleBytesReachTheContent()
        {
            Type type = typeof(IAcfExtendedFileInfo).Assembly.GetType("ZalveLia.Acf.DataImport.ExtendedFileInfo");
            var info = (IAcfExtendedFileInfo)Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { null, "Notes.txt", new byte[0] }, null);

            using (Stream stream = info.OpenRead())
            {
                stream.Write(Encoding.ASCII.GetBytes("AB"), 0, 2);
                stream.Flush();
                stream.Flush();
                stream.WriteByte((byte)'C');
            }

            Assert.Equal("ABC", Encoding.ASCII.GetString(info.Content));
        }
    }
}
