using System.IO;
using JALROTIX.FileImports;
using Microsoft.Win32;
using Xunit;

namespace Build.Tests
{
    public class FileImportTests : System.IDisposable
    {
        private const string AppPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CCW.Shell.exe";
        private readonly string root = Path.Combine(Path.GetTempPath(), "fileimport-" + Path.GetRandomFileName());

        public FileImportTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "PVcRuntime", "Fonts"));
            using (var key = Registry.LocalMachine.CreateSubKey(AppPath))
                key.SetValue("Path", root + Path.DirectorySeparatorChar);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(AppPath, false);
            Directory.Delete(root, true);
        }

        [Fact]
        public void FontIsCopiedIntoTheShellFontFolderAndNotOverwrittenWithoutForce()
        {
            var font = Path.Combine(root, "user.ttf");
            File.WriteAllText(font, "font");

            Assert.Equal(0, Program.Main(new[] { "1", font, "False" }));
            Assert.True(File.Exists(Path.Combine(root, "PVcRuntime", "Fonts", "user.ttf")));
            Assert.Equal((int)ImportResult.DstFileExist, Program.Main(new[] { "1", font, "False" }));
            Assert.Equal(0, Program.Main(new[] { "1", font, "True" }));
        }

        [Fact]
        public void BadInputIsRefusedWithItsOwnCode()
        {
            var image = Path.Combine(root, "picture.png");
            File.WriteAllText(image, "png");

            Assert.Equal((int)ImportResult.ExtentionError, Program.Main(new[] { "2", image, "False" }));
            Assert.Equal((int)ImportResult.SrcFileNotFound, Program.Main(new[] { "1", Path.Combine(root, "none.ttf"), "False" }));
            Assert.Equal((int)ImportResult.ArgsError, Program.Main(new[] { "1" }));
            Assert.Equal((int)ImportResult.ArgsError, Program.Main(new[] { "x", image, "False" }));
        }
    }
}
