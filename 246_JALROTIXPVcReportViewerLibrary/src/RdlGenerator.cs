using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace JALROTIX.PVcReportViewerLibrary
{
    /// <summary>
    /// Writes the report definition of a flat sub-report: one data set named DataSetName with one
    /// field per entry of ReportSettings.Fields, and the table that TableRdlGenerator lays out.
    /// TranslateReport puts the library's localized texts into a stored report definition.
    /// </summary>
    class RdlGenerator
    {
        public ReportSettings ReportSettings { get; set; }

        public void WriteXml(Stream stream)
        {
            Rdl.Report report = new Rdl.Report();
            report.Items = new object[] { CreateDataSets(), CreateBody(), "6.5in" };
            report.ItemsElementName = new Rdl.ItemsChoiceType37[] { Rdl.ItemsChoiceType37.DataSets, Rdl.ItemsChoiceType37.Body, Rdl.ItemsChoiceType37.Width };
            XmlSerializer serializer = new XmlSerializer(typeof(Rdl.Report));
            serializer.Serialize(stream, report);
        }

        private Rdl.DataSetsType CreateDataSets()
        {
            List<Rdl.FieldType> fields = new List<Rdl.FieldType>();
            foreach (string fieldName in ReportSettings.Fields)
            {
                fields.Add(new Rdl.FieldType { Name = fieldName, Items = new object[] { fieldName } });
            }
            Rdl.DataSetType dataSet = new Rdl.DataSetType();
            dataSet.Name = ReportSettings.DataSetName;
            dataSet.Items = new object[] { new Rdl.FieldsType { Field = fields.ToArray() } };
            return new Rdl.DataSetsType { DataSet = new Rdl.DataSetType[] { dataSet } };
        }

        private Rdl.BodyType CreateBody()
        {
            Rdl.ReportItemsType reportItems = new Rdl.ReportItemsType();
            reportItems.Items = new object[] { new TableRdlGenerator().CreateTable(ReportSettings) };
            return new Rdl.BodyType { Items = new object[] { reportItems, "2in" } };
        }

        /// <summary>
        /// Replaces each {{Name}} in the definition with the localized string Name of the library's
        /// resources (XML-escaped); names without a string stay as they are.
        /// </summary>
        public static Stream TranslateReport(Stream rdlStream)
        {
            string rdl;
            using (StreamReader reader = new StreamReader(rdlStream))
            {
                rdl = reader.ReadToEnd();
            }
            rdl = Regex.Replace(rdl, @"\{\{(\w+)\}\}", match =>
            {
                string text = PVcReportViewerLibraryStrRes.ResourceManager.GetString(match.Groups[1].Value, PVcReportViewerLibraryStrRes.Culture);
                return text == null ? match.Value : SecurityElement.Escape(text);
            });
            MemoryStream translated = new MemoryStream();
            StreamWriter writer = new StreamWriter(translated);
            writer.Write(rdl);
            writer.Flush();
            translated.Position = 0;
            return translated;
        }
    }
}
