using JALROTIX.PVcReportViewerLibrary;
namespace JALROTIX.PVcReportViewerLibrary
{
    partial class PVcReportViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource6 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource7 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource8 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource9 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource10 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource11 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource12 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource13 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource14 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource15 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource16 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ExternalTagReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.MemoryTagReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.GlobalConnReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ScreenReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CommsReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.LanguageReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.LanguageReportHeaderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AlarmReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AlarmGlobalDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SettingsReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.RecipeReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SecurityReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.FTPDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.EmailReportDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ExternalTagReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoryTagReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalConnReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScreenReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommsReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanguageReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanguageReportHeaderBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmGlobalDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecipeReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecurityReportDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTPDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailReportDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ExternalTagReportDataBindingSource
            // 
            this.ExternalTagReportDataBindingSource.DataSource = typeof(ExternalTagReportData);
            // 
            // MemoryTagReportDataBindingSource
            // 
            this.MemoryTagReportDataBindingSource.DataSource = typeof(MemoryTagReportData);
            // 
            // GlobalConnReportDataBindingSource
            // 
            this.GlobalConnReportDataBindingSource.DataSource = typeof(GlobalConnReportData);
            // 
            // ScreenReportDataBindingSource
            // 
            this.ScreenReportDataBindingSource.DataSource = typeof(ScreenReportData);
            // 
            // CommsReportDataBindingSource
            // 
            this.CommsReportDataBindingSource.DataSource = typeof(CommsReportData);
            // 
            // LanguageReportDataBindingSource
            // 
            this.LanguageReportDataBindingSource.DataSource = typeof(LanguageReportData);
            // 
            // LanguageReportHeaderBindingSource
            // 
            this.LanguageReportHeaderBindingSource.DataSource = typeof(LanguageReportHeader);
            // 
            // AlarmReportDataBindingSource
            // 
            this.AlarmReportDataBindingSource.DataSource = typeof(AlarmReportData);
            // 
            // AlarmGlobalDataBindingSource
            // 
            this.AlarmGlobalDataBindingSource.DataSource = typeof(AlarmGlobalData);
            // 
            // SettingsReportDataBindingSource
            // 
            this.SettingsReportDataBindingSource.DataSource = typeof(SettingsReportData);
            // 
            // RecipeReportDataBindingSource
            // 
            this.RecipeReportDataBindingSource.DataSource = typeof(RecipeReportData);
            // 
            // SecurityReportDataBindingSource
            // 
            this.SecurityReportDataBindingSource.DataSource = typeof(SecurityReportData);
            // 
            // FTPDataBindingSource
            // 
            this.FTPDataBindingSource.DataSource = typeof(FTPData);
            // 
            // EmailReportDataBindingSource
            // 
            this.EmailReportDataBindingSource.DataSource = typeof(EmailReportData);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "RA_PVCDS_PVcReportViewerLibrary_ExternalTagReportData";
            reportDataSource1.Value = this.ExternalTagReportDataBindingSource;
            reportDataSource2.Name = "RA_PVCDS_PVcReportViewerLibrary_MemoryTagReportData";
            reportDataSource2.Value = this.MemoryTagReportDataBindingSource;
            reportDataSource3.Name = "RA_PVCDS_PVcReportViewerLibrary_GlobalConnReportData";
            reportDataSource3.Value = this.GlobalConnReportDataBindingSource;
            reportDataSource4.Name = "RA_PVCDS_PVcReportViewerLibrary_ScreenReportData";
            reportDataSource4.Value = this.ScreenReportDataBindingSource;
            reportDataSource6.Name = "RA_PVCDS_PVcReportViewerLibrary_CommsReportData";
            reportDataSource6.Value = this.CommsReportDataBindingSource;
            reportDataSource7.Name = "RA_PVCDS_PVcReportViewerLibrary_ScreenReportData";
            reportDataSource7.Value = this.ScreenReportDataBindingSource;
            reportDataSource8.Name = "RA_PVCDS_PVcReportViewerLibrary_LanguageReportData";
            reportDataSource8.Value = this.LanguageReportDataBindingSource;
            reportDataSource9.Name = "RA_PVCDS_PVcReportViewerLibrary_LanguageReportHeader";
            reportDataSource9.Value = this.LanguageReportHeaderBindingSource;
            reportDataSource10.Name = "RA_PVCDS_PVcReportViewerLibrary_AlarmReportData";
            reportDataSource10.Value = this.AlarmReportDataBindingSource;
            reportDataSource11.Name = "RA_PVCDS_PVcReportViewerLibrary_AlarmGlobalData";
            reportDataSource11.Value = this.AlarmGlobalDataBindingSource;
            reportDataSource12.Name = "RA_PVCDS_PVcReportViewerLibrary_SettingsReportData";
            reportDataSource12.Value = this.SettingsReportDataBindingSource;
            reportDataSource13.Name = "RA_PVCDS_PVcReportViewerLibrary_RecipeReportData";
            reportDataSource13.Value = this.RecipeReportDataBindingSource;
            reportDataSource14.Name = "RA_PVCDS_PVcReportViewerLibrary_SecurityReportData";
            reportDataSource14.Value = this.SecurityReportDataBindingSource;
            reportDataSource15.Name = "RA_PVCDS_PVcReportViewerLibrary_FTPData";
            reportDataSource15.Value = this.FTPDataBindingSource;
            reportDataSource16.Name = "RA_PVCDS_PVcReportViewerLibrary_EmailReportData";
            reportDataSource16.Value = this.EmailReportDataBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource3);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource4);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource5);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource6);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource7);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource8);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource9);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource10);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource11);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource12);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource13);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource14);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource15);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource16);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(1686, 912);
            this.reportViewer1.TabIndex = 0;
            // 
            // PVcReportViewer
            // 
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1124, 659);
            this.Controls.Add(this.reportViewer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PVcReportViewer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PVcReportViewer";
            this.Load += new System.EventHandler(this.PVcReportViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ExternalTagReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoryTagReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalConnReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScreenReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommsReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanguageReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LanguageReportHeaderBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmGlobalDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecipeReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecurityReportDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTPDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailReportDataBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource ExternalTagReportDataBindingSource;
        private System.Windows.Forms.BindingSource MemoryTagReportDataBindingSource;
        private System.Windows.Forms.BindingSource GlobalConnReportDataBindingSource;
        private System.Windows.Forms.BindingSource ScreenReportDataBindingSource;
        private System.Windows.Forms.BindingSource CommsReportDataBindingSource;
        private System.Windows.Forms.BindingSource LanguageReportDataBindingSource;
        private System.Windows.Forms.BindingSource LanguageReportHeaderBindingSource;
        private System.Windows.Forms.BindingSource AlarmReportDataBindingSource;
        private System.Windows.Forms.BindingSource AlarmGlobalDataBindingSource;
        private System.Windows.Forms.BindingSource SettingsReportDataBindingSource;
        private System.Windows.Forms.BindingSource RecipeReportDataBindingSource;
        private System.Windows.Forms.BindingSource SecurityReportDataBindingSource;
        private System.Windows.Forms.BindingSource FTPDataBindingSource;
        private System.Windows.Forms.BindingSource EmailReportDataBindingSource;
    }
}
