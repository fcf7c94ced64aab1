using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PVcReportViewerLibrary;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The printable application report (246): the report library binds the project's lists to the
    /// report and its sub-reports; the viewer stand-in renders them to a file.
    /// </summary>
    public class ApplicationReportTests
    {
        [Fact]
        public void TheReportHoldsTheScreensObjectsTagsAndCommunicationSettings()
        {
            ReportViewer.OutputPath = Path.Combine(Path.GetTempPath(), "ApplicationReportTests.html");
            var screens = new List<ScreenReportData> {
                new ScreenReportData { ScreenId = 7, ScreenName = "Main", PanelDeviceList = new List<PanelDeviceReportData> {
                    new PanelDeviceReportData { DeviceName = "StartButton", TagName = "Motor_Start", m_AbsX = 10, m_AbsY = 20 } } } };
            var tags = new List<ExternalTagReportData> { new ExternalTagReportData { Name = "Motor_Speed", Controller = "PLC_1", Address = "Speed" } };
            DataTable pvcSettings = Table("IP address", "192.168.1.10"), controllerSettings = Table("PLC_1", "192.168.1.20"), datasets = Table(), rights = Table();
            CloseWhenShown();
            new PVcReportViewerLib().ShowReport(screens, tags, new List<MemoryTagReportData>(), new List<GlobalConnReportData>(),
                new ApplicationReportData { Name = "Line1", Platform = "2711R-T7T", Version = "1.0" },
                new CommsReportData { Protocol = "EtherNet/IP", PVcSettingsDS = pvcSettings, ControllerSettingsDS = controllerSettings },
                new LanguageReportHeader(), new List<LanguageReportData>(), new List<AlarmGlobalData>(), new List<AlarmReportData>(),
                new List<SettingsReportData>(), new List<RecipeReportData>(), datasets, new List<SecurityReportData>(), rights,
                new List<FTPData>(), new List<EmailReportData>(), Layout(pvcSettings), Layout(controllerSettings), Layout(rights), Layout(datasets));

            string report = File.ReadAllText(ReportViewer.OutputPath);
            Assert.Contains("<p>Line1</p>", report);
            Assert.Contains("<td>StartButton</td><td></td><td>Motor_Start</td><td>(10,20)</td>", report);
            Assert.Contains("<td>Motor_Speed</td><td></td><td>PLC_1</td><td>Speed</td>", report);
            Assert.Contains("<td>IP address</td><td>192.168.1.10</td>", report);
            Assert.Contains("<td>PLC_1</td><td>192.168.1.20</td>", report);
            Assert.Contains("<p>" + PVcReportViewerLibraryStrRes.ExternalTags + "</p>", report);
        }

        private static DataTable Table(params string[] pairs)
        {
            var table = new DataTable();
            table.Columns.Add("Setting");
            table.Columns.Add("Value");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                table.Rows.Add(pairs[i], pairs[i + 1]);
            }
            return table;
        }

        /// <summary>As the settings editor lays out a settings table: a header, width and alignment per column.</summary>
        private static ReportSettings Layout(DataTable table)
        {
            var settings = new ReportSettings();
            foreach (DataColumn column in table.Columns)
            {
                settings.HeaderText.Add(column.ColumnName);
                settings.ColumnWidths.Add("1.125in");
                settings.TextAlign.Add("Left");
            }
            return settings;
        }

        /// <summary>The report dialog is modal; the user closes it once it has loaded.</summary>
        private static void CloseWhenShown()
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    timer.Stop();
                }
            };
            timer.Start();
        }
    }
}
