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

        [Fact]
        public void ManualUpdater_ListsAManualWrittenOnlyInAnotherLanguage()
        {
            var list = Path.Combine(Path.GetDirectoryName(typeof(ManualUpdater).Assembly.Location), "Manual3-UserManualOtherLanguage.xml");
            File.WriteAllText(list, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfManual>" +
                "<Manual><Language CultureName=\"en\"><MenuTexts><string>Controllers</string></MenuTexts><Title>Guide</Title><FileName>Guide.pdf</FileName></Language></Manual>" +
                "<Manual><Language CultureName=\"fr\"><MenuTexts><string>Automates</string></MenuTexts><Title>Notice</Title><FileName>Notice_fr.pdf</FileName></Language></Manual>" +
                "</ArrayOfManual>");
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                var paths = ManualUpdater.GetManualPathsForCultureName(new[] { "fr" });

                Assert.EndsWith("Help\\Notice_fr.pdf", Assert.Single(paths));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                File.Delete(list);
            }
        }
    }
}
