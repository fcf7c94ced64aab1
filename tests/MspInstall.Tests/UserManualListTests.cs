using System;
using System.IO;
using SELDALOR.UserManual;
using Xunit;

namespace MspInstall.Tests
{
    public class UserManualListTests
    {
        [Fact]
        public void ManualUpdater_ListsEachRequestedCultureOnce_FromTheManualFilesBesideTheAssembly()
        {
            // A list in the form the manual installer writes, placed where the user-manual package reads it.
            var list = Path.Combine(Path.GetDirectoryName(typeof(ManualUpdater).Assembly.Location), "Manual3-UserManualTest.xml");
            File.WriteAllText(list, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfManual><Manual>" +
                "<Language CultureName=\"en\"><MenuTexts><string>Controllers</string></MenuTexts><Title>Guide</Title><FileName>Guide.pdf</FileName></Language>" +
                "<Language CultureName=\"de\"><MenuTexts><string>Steuerungen</string></MenuTexts><Title>Handbuch</Title><FileName>Guide.pdf</FileName></Language>" +
                "<Language CultureName=\"fr\"><MenuTexts><string>Automates</string></MenuTexts><Title>Guide</Title><FileName>Guide_fr.pdf</FileName></Language>" +
                "</Manual></ArrayOfManual>");
            try
            {
                var paths = ManualUpdater.GetManualPathsForCultureName(new[] { "en", "de", "ja" });

                var path = Assert.Single(paths);
                Assert.EndsWith("Help\\Guide.pdf", path);
            }
            finally
            {
                File.Delete(list);
            }
        }
    }
}
