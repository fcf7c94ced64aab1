/*
 * Shows an application report in a dialog. The caller fills the public fields before the form is
 * shown, and the Load handler binds the lists to the designer's binding sources. It then picks the
 * main report definition by platform and loads the embedded definitions through
 * RdlGenerator.TranslateReport. Four subreport definitions are built at runtime from DataTable
 * column names via GenerateRdl. LocalReport_SubreportProcessing later supplies each subreport's
 * rows, using the same fields and the DataSetName values that Load wrote into the ReportSettings
 * objects, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Reporting.WinForms;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace JALROTIX.PVcReportViewerLibrary
{
    public partial class PVcReportViewer : Form
    {
        #region Public Members

        /// <summary>
        /// Every public field must be assigned before Load runs. Load reads m_ApplicationInfo,
        /// m_CommReportData, m_RecipeDataSets and m_SecurityRights directly, so a null in any of
        /// them throws there, and the error ends in the message box.
        /// </summary>
        public List<ScreenReportData> m_ScreenReportData;
        public List<ExternalTagReportData> m_ExternalTags;
        public List<MemoryTagReportData> m_MemoryTags;
        public List<GlobalConnReportData> m_GlobalTags;
        public ApplicationReportData m_ApplicationInfo;
        public CommsReportData m_CommReportData;
        public LanguageReportHeader m_LanguageHeaderData;
        public List<LanguageReportData> m_LanguageReportData;
        public List<AlarmReportData> m_AlarmReportData;
        public List<AlarmGlobalData> m_AlarmGlobalData;
        public List<SettingsReportData> m_SettingsData;
        public List<RecipeReportData> m_RecipeGlobalData;
        /// <summary>
        /// Its column names become the fields of the generated recipe subreport, and its rows are
        /// handed to that subreport as data.
        /// </summary>
        public DataTable m_RecipeDataSets;
        public List<SecurityReportData> m_SecurityGlobalData;
        public DataTable m_SecurityRights;
        /// <summary>
        /// These start as fresh objects but can be replaced by the caller. Load overwrites Fields
        /// and DataSetName on all four, and NoRowsMessage on the recipe and security ones.
        /// </summary>
        public ReportSettings m_RecipeSubReportSettings = new ReportSettings();
        public ReportSettings m_SecuritySubReportSettings = new ReportSettings();
        public ReportSettings m_PVcCommSubReportSettings = new ReportSettings();
        public ReportSettings m_ControllerCommSubReportSettings = new ReportSettings();
        public List<FTPData> m_FTPSettings;
        public List<EmailReportData> m_EmailSettings;

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the most recently generated subreport RDL. Each generation in Load disposes the
        /// previous stream first, so after Load only the security subreport's stream is still
        /// referenced here.
        /// </summary>
        private MemoryStream m_rdl;

        #endregion

        #region Constructors, termination

        /// <summary>
        /// Only builds the designer controls; no report data is available until the public fields
        /// are set.
        /// </summary>
        public PVcReportViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised for each subreport instance during processing. The case labels must equal the
        /// names passed to LoadSubreportDefinition in Load; any other path gets no data source.
        /// </summary>
        void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            switch (e.ReportPath)
            {
                case "PVcScreenSubReport":
                    // The first parameter's first value is the screen id; int.Parse throws if it
                    // is not an integer string.
                    int id = int.Parse(e.Parameters[0].Values[0]);
                    // Get screen and redevice list
                    int indexScr = m_ScreenReportData.FindIndex(x => x.ScreenId == id);
                    // FindIndex returns -1 when no screen has this id, and indexing the list with
                    // -1 throws ArgumentOutOfRangeException.
                    List<PanelDeviceReportData> panDev = m_ScreenReportData[indexScr].PanelDeviceList;
                    e.DataSources.Add(new ReportDataSource("RA_PVCDS_PVcReportViewerLibrary_PanelDeviceReportData", panDev));
                    break;
                case "CommDataSubReport":
                    // The name comes from the same settings object used to generate this
                    // subreport's RDL, so the dataset name in the definition and the supplied data
                    // agree.
                    e.DataSources.Add(new ReportDataSource(m_PVcCommSubReportSettings.DataSetName, m_CommReportData.PVcSettingsDS));
                    break;
                case "ControllerDataSubReport":
                    e.DataSources.Add(new ReportDataSource(m_ControllerCommSubReportSettings.DataSetName, m_CommReportData.ControllerSettingsDS));
                    break;
                case "RecipeDataSubReport":
                    e.DataSources.Add(new ReportDataSource(m_RecipeSubReportSettings.DataSetName, m_RecipeDataSets));
                    break;
                case "SecurityDataSubReport":
                    e.DataSources.Add(new ReportDataSource(m_SecuritySubReportSettings.DataSetName, m_SecurityRights));
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Binds all data, loads the main report and every sub-report definition, sets parameters,
        /// then renders. Any exception is shown to the user in a message box, and the viewer may
        /// be left partly loaded or blank.
        /// </summary>
        private void PVcReportViewer_Load(object sender, EventArgs e)
        {
            try
            {
                // Add name of application to title
                this.Text = PVcReportViewerLibraryStrRes.ApplicationReport + " - " + m_ApplicationInfo.Name;
                // Add the subreport processing event handler
                reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
                // InitializeComponent typed these sources with typeof(...) for design time; here
                // they get the real data.
                ExternalTagReportDataBindingSource.DataSource = m_ExternalTags;
                MemoryTagReportDataBindingSource.DataSource = m_MemoryTags;
                GlobalConnReportDataBindingSource.DataSource = m_GlobalTags;
                ScreenReportDataBindingSource.DataSource = m_ScreenReportData;
                // A single object rather than a list is bound here.
                CommsReportDataBindingSource.DataSource = m_CommReportData;
                LanguageReportDataBindingSource.DataSource = m_LanguageReportData;
                LanguageReportHeaderBindingSource.DataSource = m_LanguageHeaderData;
                AlarmReportDataBindingSource.DataSource = m_AlarmReportData;
                AlarmGlobalDataBindingSource.DataSource = m_AlarmGlobalData;
                SettingsReportDataBindingSource.DataSource = m_SettingsData;
                RecipeReportDataBindingSource.DataSource = m_RecipeGlobalData;
                SecurityReportDataBindingSource.DataSource = m_SecurityGlobalData;
                FTPDataBindingSource.DataSource = m_FTPSettings;
                EmailReportDataBindingSource.DataSource = m_EmailSettings;

                // Default report resource
                string reportPath = "JALROTIX.PVcReportViewerLibrary.PVcApplicationReport.rdlc";
                // Exact, case-sensitive matches on three platform strings select the alternate
                // layout; any other value keeps the default report.
                if (m_ApplicationInfo.Platform == "2711R-T10T" ||
                    m_ApplicationInfo.Platform == "2711R-T7T" ||
                    m_ApplicationInfo.Platform == "2711R-T4T")
                {
                    reportPath = "JALROTIX.PVcReportViewerLibrary.PVcApplicationReport2.rdlc";
                }

                // Load main report
                var loadAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null if the resource name is not embedded in
                // this assembly.
                Stream rdlStream = loadAssembly.GetManifestResourceStream(reportPath);
                // The translated stream replaces the raw resource stream and is what gets loaded.
                rdlStream = RdlGenerator.TranslateReport(rdlStream);
                this.reportViewer1.LocalReport.LoadReportDefinition(rdlStream);

                // Load screen content subreport
                rdlStream = loadAssembly.GetManifestResourceStream("JALROTIX.PVcReportViewerLibrary.PVcScreenSubReport.rdlc");
                rdlStream = RdlGenerator.TranslateReport(rdlStream);
                this.reportViewer1.LocalReport.LoadSubreportDefinition("PVcScreenSubReport", rdlStream);

                // Load the comms sub report. Construct the RDL at runtime using the CommsData datatable
                List<string> dataFields = GetDataFields(m_CommReportData.PVcSettingsDS);
                // Frees the previous generated stream before the reference is reused for the next
                // definition.
                if (m_rdl != null)
                {
                    m_rdl.Dispose();
                }
                // The field list is the table's column order, and DataSetName is used both inside
                // the generated RDL and by LocalReport_SubreportProcessing.
                m_PVcCommSubReportSettings.Fields = dataFields;
                m_PVcCommSubReportSettings.DataSetName = "PVcSettingsCommData";
                m_rdl = GenerateRdl(m_PVcCommSubReportSettings);
                this.reportViewer1.LocalReport.LoadSubreportDefinition("CommDataSubReport", m_rdl);

                // Same steps as the PVc comms subreport, driven by the controller settings table.
                List<string> dataFieldsCont = GetDataFields(m_CommReportData.ControllerSettingsDS);
                if (m_rdl != null)
                {
                    m_rdl.Dispose();
                }
                m_ControllerCommSubReportSettings.Fields = dataFieldsCont;
                m_ControllerCommSubReportSettings.DataSetName = "ControllerSettingsCommData";
                m_rdl = GenerateRdl(m_ControllerCommSubReportSettings);
                this.reportViewer1.LocalReport.LoadSubreportDefinition("ControllerDataSubReport", m_rdl);

                // Load the recipe dataset report - this loads data with no meaningful name so
                // we have to look at the datatable columns to generate the RDLC. The name is 
                // set and the message to show when no rows are in the Dataset
                List<string> dataFieldsRec = GetDataFields(m_RecipeDataSets);
                if (m_rdl != null)
                {
                    m_rdl.Dispose();
                }
                m_RecipeSubReportSettings.Fields = dataFieldsRec;
                m_RecipeSubReportSettings.DataSetName = "RecipeData";
                // Text the generated report shows when the table has no rows.
                m_RecipeSubReportSettings.NoRowsMessage = "No Datasets";
                m_rdl = GenerateRdl(m_RecipeSubReportSettings);
                this.reportViewer1.LocalReport.LoadSubreportDefinition("RecipeDataSubReport", m_rdl);

                // Load the security rights dataset report - this loads data with no meaningful name so
                // see recipe comments above for more information
                List<string> dataFieldsSec = GetDataFields(m_SecurityRights);
                if (m_rdl != null)
                {
                    m_rdl.Dispose();
                }
                m_SecuritySubReportSettings.Fields = dataFieldsSec;
                m_SecuritySubReportSettings.DataSetName = "SecurityData";
                m_SecuritySubReportSettings.NoRowsMessage = "No Rights";
                m_rdl = GenerateRdl(m_SecuritySubReportSettings);
                this.reportViewer1.LocalReport.LoadSubreportDefinition("SecurityDataSubReport", m_rdl);

                // Add the parameters for this report
                ReportParameter appNameParam = new ReportParameter("Report_Parameter_AppName", m_ApplicationInfo.Name);
                ReportParameter platParam = new ReportParameter("Report_Parameter_Platform", m_ApplicationInfo.Platform);
                ReportParameter versionParam = new ReportParameter("Report_Parameter_Version", m_ApplicationInfo.Version);
                // All three parameters are set in one call, after every definition has been
                // loaded. The names must be parameters declared in the main report.
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter[] { appNameParam, platParam, versionParam });

                // Report messages
                ReportCustomMessageClass messages = new ReportCustomMessageClass();
                // Swaps the viewer's built-in UI messages for this custom message class.
                reportViewer1.Messages = messages;

                // Refresh report
                reportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, under the report title, and the form stays
                // open.
                MessageBox.Show(this, ex.Message, PVcReportViewerLibraryStrRes.ApplicationReport, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitData()
        {
        }

        /// <summary>
        /// Returns the column names in column order; for example, a table with columns "Name" and
        /// "Value" gives ["Name", "Value"]. A table with no columns gives an empty list, and a null
        /// table throws NullReferenceException.
        /// </summary>
        private List<String> GetDataFields(DataTable dt)
        {
            List<string> fields = new List<string>();
            for (int i = 0; i < dt.Columns.Count; ++i)
            {
                fields.Add(dt.Columns[i].ColumnName);
            }
            return fields;
        }

        /// <summary>
        /// Serialises the settings into a new MemoryStream owned by the caller. Position is reset
        /// to 0 so the report loader reads from the start rather than from the end of what was
        /// written.
        /// </summary>
        private MemoryStream GenerateRdl(ReportSettings reportSettings)
        {
            MemoryStream ms = new MemoryStream();
            RdlGenerator rdlGenerator = new RdlGenerator();
            rdlGenerator.ReportSettings = reportSettings;
            rdlGenerator.WriteXml(ms);
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// MemoryStream.WriteTo copies the whole buffer whatever the current Position is.
        /// FileMode.Create overwrites any existing file at the fixed path.
        /// </summary>
        private void DumpRdl(MemoryStream rdl)
        {
            using (FileStream fs = new FileStream("c:\\temp\\ReportTest\\test.rdlc", FileMode.Create))
            {
                rdl.WriteTo(fs);
            }
        }

        /// <summary>
        /// Clears old bitmaps from the folder, then decodes each screen's ScreenImage bytes and
        /// saves them under ScreenName with a .bmp extension.
        /// </summary>
        private void DumpBitmaps()
        {
            // Dump screen bitmaps to file for testing
            DirectoryInfo di = new DirectoryInfo("c:\\temp\\ReportTest\\");
            // Delete all bitmaps in the output folder
            FileInfo[] bmpFiles = di.GetFiles().Where(x => x.Extension == ".bmp").ToArray();
            // The Extension comparison is case-sensitive, so files ending in ".BMP" are not
            // deleted.
            foreach (FileInfo fi in bmpFiles)
                fi.Delete();
            // Write the screenshots to BMP files
            foreach (ScreenReportData screenData in m_ScreenReportData)
            {
                MemoryStream ms = new MemoryStream(screenData.ScreenImage);
                // The cast throws InvalidCastException if the decoded image is not a Bitmap.
                Bitmap screenImage = (Bitmap)Image.FromStream(ms);
                screenImage.Save("c:\\temp\\ReportTest\\" + screenData.ScreenName + ".bmp");
                screenImage.Dispose();
                ms.Dispose();
            }
        }

        #endregion
    }
}
