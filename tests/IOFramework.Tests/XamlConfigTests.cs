using System;
using System.Globalization;
using System.IO;
using SELDALOR.ExceptionReporter;
using SELDALOR.MSP.Exception;
using SELDALOR.MSP.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Xunit;

namespace IOFramework.Tests
{
    public class XamlConfigTests
    {
        private static string WriteFile(string name, string text)
        {
            var dir = Path.Combine(Path.GetTempPath(), "ioframework-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, name);
            File.WriteAllText(file, text);
            return file;
        }

        private const string Resources =
            "<MspPkgResource xmlns=\"XamlConfigResourceDef\" Version=\"1.0\"><Strings LCID=\"1033\">" +
            "<String ID=\"InputFilter\"><Text>Input filter</Text></String><String ID=\"Channel0\"><Text>Channel 0</Text></String>" +
            "</Strings></MspPkgResource>";

        // The first step of a configuration page: the package's localized texts, read through the
        // loader that the resource file's Version selects.
        [Fact]
        public void PageTextsLoadThroughTheLoaderOfTheFileVersion()
        {
            var file = WriteFile("Resources.xml", Resources);

            var texts = XamlConfigUtility.GetResourceLoader(file).LoadPkgResource(file)
                .GetAllLocalizedText(new CultureInfo("en-US"));

            Assert.Equal("Input filter", texts["InputFilter"]);
            Assert.Equal("Channel 0", texts["Channel0"]);
        }

        // A page whose files cannot be loaded fails with a CCWException, which the page factory
        // and the module validation report instead of throwing.
        [Fact]
        public void FilesWithoutALoaderFailAsCCWExceptions()
        {
            var resources = WriteFile("Resources.xml", Resources.Replace(" Version=\"1.0\"", ""));
            var dataSource = WriteFile("DataSource.xml", "<DataSources Version=\"1.0\"/>");

            Assert.Throws<ResourceFileStructureException>(() => XamlConfigUtility.GetResourceLoader(resources));
            Assert.Throws<XamlConfigDataStructException>(() => XamlConfigUtility.GetDataSourceLoader(dataSource));
        }

        [Fact]
        public void ReportedExceptionShowsItsInnerCauseInTheMspPane()
        {
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            try
            {
                MSPExceptionReporter.Instance.Report(string.Empty,
                    new XamlFeaturePageException("Page failed", new IOException("no file")));
            }
            finally
            {
                Console.SetOut(stdout);
            }

            var lines = output.ToString();
            Assert.Contains("Module Support Package: ", lines);
            Assert.Contains("Page failed", lines);
            Assert.Contains("no file", lines);
        }
    }
}
