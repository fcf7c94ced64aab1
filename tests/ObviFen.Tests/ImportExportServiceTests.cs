using System.Collections.Generic;
using System.IO;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Workbench.ImportExport;

namespace ObviFen.Tests
{
    /// <summary>
    /// 103's import/export service run headless (Silent: errors go to the writer and the log, not
    /// to the shell's output window).
    /// </summary>
    public class ImportExportServiceTests
    {
        private static IAcfServiceProviderElement Destination()
        {
            return InterfaceFake<IAcfServiceProviderElement>.With(new Dictionary<string, object>());
        }

        [Fact]
        public void ImportOfAMissingExchangeFileFailsAndReportsIt()
        {
            var errors = new StringWriter();
            var options = new ImportExportOptions { Silent = true, Content = ImportExportContent.UserPrograms };
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");

            Assert.False(new Isa5ImportExportService().Import(missing, Destination(), options, errors));
            Assert.Contains("exchange file was not found", errors.ToString());
        }

        [Fact]
        public void ExportOfAnElementWithoutSymbolFailsAndWritesNothing()
        {
            var stream = new MemoryStream();
            var options = new ImportExportOptions { Silent = true, Content = ImportExportContent.Project };

            Assert.False(new Isa5ImportExportService().Export(stream, Destination(), options, new StringWriter()));
            Assert.Equal(0, stream.Length);
        }
    }
}
