using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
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
using Microsoft.VisualStudio.Shell.Interop;
using MiniExcelLibs;
using MvDesigntimeLib;
using PVcBridgePackage.Interfaces;
using TELVEVIO.Protocol.CIP;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The language table of the settings package (030) exported to a spreadsheet and imported
    /// again, as the Languages page's buttons do it; the shell, the file dialogs and the shell's
    /// output window are played by the classes below.
    /// </summary>
    public class LanguageTableTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LanguageTableTests-" + Guid.NewGuid().ToString("N"));
        private readonly OutputWindow outputWindow = new OutputWindow();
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

        /// <summary>The shell's output window, with the one pane that the download window writes to.</summary>
        private class OutputWindow : IVsOutputWindow, IVsOutputWindowPane
        {
            public readonly StringBuilder Text = new StringBuilder();
            private bool created;

            public int GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane) { ppPane = created ? this : null; return created ? 0 : -1; }
            public int CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution) { created = true; return 0; }
            public int DeletePane(ref Guid rguidPane) { created = false; return 0; }
            public int OutputString(string pszOutputString) { Text.Append(pszOutputString); return 0; }
            public int OutputStringThreadSafe(string pszOutputString) { return OutputString(pszOutputString); }
            public int Activate() { return 0; }
            public int Hide() { return 0; }
            public int Clear() { Text.Clear(); return 0; }
            public int FlushToTaskList() { return 0; }
            public int OutputTaskItemString(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText) { return OutputString(pszOutputString); }
            public int OutputTaskItemStringEx(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText, string pszLookupKwd) { return OutputString(pszOutputString); }
            public int GetName(ref string pbstrPaneName) { return 0; }
            public int SetName(string pszPaneName) { return 0; }
        }

        /// <summary>The lines written to the output window.</summary>
        private string[] Output
        {
            get { return outputWindow.Text.ToString().Split('\n'); }
        }

        /// <summary>
        /// The download window on the shell's output window, as the Languages page makes it
        /// (LanguagesEditorWPF.GetOutputWindow; the page, a WPF view, doesn't run under Mono, and its
        /// project organizer only brings the output window to the front).
        /// </summary>
        private IDownloadWindow DownloadWindow()
        {
            var window = new PVcDownloadWindow();
            window.iVsOutputWindow = outputWindow; // the shell's SVsOutputWindow
            window.Clear();
            return window;
        }

        /// <summary>The page's ExportImportDataToExcel (internal to the package) over the file.</summary>
        private object Excel(string file, IDownloadWindow window)
        {
            Type type = typeof(LanguagesVM).Assembly.GetType("JALROTIX.PVcSettingsPackage.ExportImportDataToExcel");
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { new Dialogs { Path = file }, window }, null);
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
            Assert.True((bool)Call(languages, "DoExportLanguage", Excel(file, DownloadWindow()), DownloadWindow()));
            var rows = MiniExcel.Query(file, false, "Languages").Cast<IDictionary<string, object>>().Select(r => r.Values.Select(Convert.ToString).ToArray()).ToList();
            Assert.Equal(new[] { "Text id", "Location", "English - United States (1033)", "German - Germany (1031)" }, rows[0]);
            Assert.Equal(new[] { id.ToString(), "Screens", "Stop", "Halt" }, rows[1]);

            rows[1][3] = "Anhalten";
            WriteSheet(file, rows);
            IDownloadWindow importWindow = DownloadWindow();
            Assert.True((bool)Call(languages, "DoImportLanguage", Excel(file, importWindow), importWindow));
            List<TextRecord> texts;
            locale.SetLanguageFilter(EnumLanguage.GERMAN_GERMANY);
            Assert.True(locale.GetTextRecords(null, out texts));
            Assert.Equal("Anhalten", Assert.Single(texts).Text);
            Assert.Contains("Import completed.", Output);
        }

        [Fact]
        public void ATextEditedAfterAnExportGoesToTheLanguageOfItsColumn()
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
            ((IPVcLocalServices)local).SendBridgeCommand("/Applications/" + appId + "/TextManager/TextRecords", "Cmd=Add",
                "[\"IMvTextRecord\",[\"TextLocationType\"],[0]]", "POST");
            var languages = new LanguagesVM(new Shell { Services = services });
            Assert.True((bool)Call(languages, "DoExportLanguage", Excel(Path.Combine(folder, "Languages.xlsx"), DownloadWindow()), DownloadWindow()));

            languages.TextList.Single().Text2 = "Start";

            List<TextRecord> texts;
            locale.SetLanguageFilter(EnumLanguage.ENGLISH_UNITED_STATES);
            Assert.True(locale.GetTextRecords(null, out texts));
            Assert.Equal("Start", Assert.Single(texts).Text);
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
            object excel = Excel(file, DownloadWindow());

            Assert.True((bool)Call(excel, "OpenFile", file));
            var read = ((IEnumerable<ExcelLanguage>)Call(excel, "GetLanguages")).ToList();

            var language = Assert.Single(read);
            Assert.Equal("English - United States (1033)", language.LanguageName);
            Assert.Equal("Go", Assert.Single(language.Texts).Value);
            Assert.Contains("Text id x is not valid for English - United States (1033).", Output);
            Assert.Contains("English - United States (1033) is in the file more than once.", Output);
        }
    }
}
