using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Services;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.PVcSettingsPackage.Languages.VM;
using MiniExcelLibs;
using MvDesigntimeLib;
using PVcBridgePackage.Interfaces;
using TELVEVIO.Protocol.CIP;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The language table of the settings package (030) exported to a spreadsheet and imported
    /// again, as the Languages page's buttons do it; the shell, the file dialogs and the output
    /// window are played by the classes below.
    /// </summary>
    public class LanguageTableTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LanguageTableTests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> output = new List<string>();
        private readonly List<PVcBridgeServicesLocal> sessions = new List<PVcBridgeServicesLocal>();

        public LanguageTableTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            sessions.ForEach(s => s.Dispose());
            Directory.Delete(folder, true);
        }

        private class Shell : IVisualStudioShell
        {
            public object Services;

            public object GetGlobalService(Type t)
            {
                return t == typeof(SPVcBridgeServices) ? Services : null;
            }
        }

        private class Dialogs : OSFactory
        {
            public string Path;

            public override string GetSaveDialogPath(string filter, bool overwritePrompt) { return Path; }

            public override string GetOpenDialogPath(string filter) { return Path; }

            public override DialogResult MessageBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return DialogResult.Yes; }
        }

        private class Output : IDownloadWindow
        {
            public List<string> Lines;

            public bool InitVFS(IXL ixl) { return true; }
            public void BringUpOutputWindow() { }
            public void Clear() { }
            public void WriteOutput(string text, MessageType level = MessageType.Information) { if (text != "\n") Lines.Add(text); }
            public void WriteOutputLine(string text, MessageType level = MessageType.Information) { WriteOutput(text, level); }
            public bool TerminalProtected { get; set; }
            public Action DownloadBegin { get; set; }
            public Action DownloadEnd { get; set; }
        }

        /// <summary>The page's ExportImportDataToExcel (internal to the package) over the file.</summary>
        private object Excel(string file)
        {
            Type type = typeof(LanguagesVM).Assembly.GetType("JALROTIX.PVcSettingsPackage.ExportImportDataToExcel");
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { new Dialogs { Path = file }, new Output { Lines = output } }, null);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void AnExportedTableChangedInTheSpreadsheetImportsBack()
        {
            var local = new PVcBridgeServicesLocal();
            sessions.Add(local);
            Assert.True(((IPVcLocalServices)local).StartBridge());
            var services = new PVcBridgeServices(local);
            int appId;
            Assert.True(((IPVcApplicationManager)services).SetPlatformType("2711R-T7T_L"));
            Assert.True(((IPVcApplicationManager)services).CreateNewApplication(out appId));
            var locale = (IPVcLocaleManager)services;
            List<bool> added;
            locale.AddLocalePreferences(new List<EnumLanguage> { EnumLanguage.ENGLISH_UNITED_STATES, EnumLanguage.GERMAN_GERMANY }, out added);
            // A text of the application, as the runtime holds one for each text of a screen object.
            string answer = ((IPVcLocalServices)local).SendBridgeCommand("/Applications/" + appId + "/TextManager/TextRecords", "Cmd=Add",
                "[\"IMvTextRecord\",[\"TextLocationType\"],[0]]", "POST");
            int id = (int)Newtonsoft.Json.Linq.JObject.Parse(answer).SelectToken("devices[0].devId");
            locale.SetLanguageFilter(EnumLanguage.ENGLISH_UNITED_STATES);
            locale.SetTextString(id, "Stop");
            locale.SetLanguageFilter(EnumLanguage.GERMAN_GERMANY);
            locale.SetTextString(id, "Halt");
            var languages = new LanguagesVM(new Shell { Services = services });
            string file = Path.Combine(folder, "Languages.xlsx");
            var outputWindow = new Output { Lines = output };

            Assert.True((bool)Call(languages, "DoExportLanguage", Excel(file), outputWindow));
            var rows = MiniExcel.Query(file, false, "Languages").Cast<IDictionary<string, object>>().Select(r => r.Values.Select(Convert.ToString).ToArray()).ToList();
            Assert.Equal(new[] { "Text id", "Location", "English - United States (1033)", "German - Germany (1031)" }, rows[0]);
            Assert.Equal(new[] { id.ToString(), "Screens", "Stop", "Halt" }, rows[1]);

            rows[1][3] = "Anhalten";
            WriteSheet(file, rows);
            Assert.True((bool)Call(languages, "DoImportLanguage", Excel(file), outputWindow));
            List<TextRecord> texts;
            locale.SetLanguageFilter(EnumLanguage.GERMAN_GERMANY);
            Assert.True(locale.GetTextRecords(null, out texts));
            Assert.Equal("Anhalten", Assert.Single(texts).Text);
            Assert.Contains("Import completed.", output);
        }

        private static void WriteSheet(string file, List<string[]> rows)
        {
            var table = new DataTable();
            foreach (var cell in rows[0])
            {
                table.Columns.Add();
            }
            rows.ForEach(r => table.Rows.Add(r));
            MiniExcel.SaveAs(file, table, false, "Languages", ExcelType.XLSX, null, true);
        }

        [Fact]
        public void OnlyTheFirstOfEachLanguageColumnIsReadAndRowsWithoutATextIdAreReported()
        {
            string file = Path.Combine(folder, "Texts.xlsx");
            WriteSheet(file, new List<string[]>
            {
                new[] { "Text id", "Location", "English - United States (1033)", "English - United States (1033)", "Notes" },
                new[] { "4", "Screens", "Go", "Again", "first" },
                new[] { "x", "Screens", "Bad", "", "" }
            });
            object excel = Excel(file);

            Assert.True((bool)Call(excel, "OpenFile", file));
            var read = ((IEnumerable<ExcelLanguage>)Call(excel, "GetLanguages")).ToList();

            var language = Assert.Single(read);
            Assert.Equal("English - United States (1033)", language.LanguageName);
            Assert.Equal("Go", Assert.Single(language.Texts).Value);
            Assert.Contains("Text id x is not valid for English - United States (1033).", output);
            Assert.Contains("English - United States (1033) is in the file more than once.", output);
        }
    }
}
