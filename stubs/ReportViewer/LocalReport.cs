// Stand-in for the report viewer's LocalReport (Microsoft.Reporting.WinForms): holds the report
// definition (RDL), the sub-report definitions, the parameters and the data sources, and renders
// them plainly to HTML: text boxes, tables and lists over their data sets, sub-reports through
// the SubreportProcessing event. Expressions are =Fields!X.Value, =Parameters!X.Value or text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private XElement m_Definition;
        private readonly Dictionary<string, XElement> m_Subreports = new Dictionary<string, XElement>();
        private readonly Dictionary<string, string> m_Parameters = new Dictionary<string, string>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public ReportDataSourceCollection DataSources { get; private set; }

        public string ReportEmbeddedResource { get; set; }

        public event SubreportProcessingEventHandler SubreportProcessing;

        public void LoadReportDefinition(Stream report)
        {
            m_Definition = XDocument.Load(report).Root;
        }

        public void LoadSubreportDefinition(string reportName, Stream report)
        {
            m_Subreports[reportName] = XDocument.Load(report).Root;
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                m_Parameters[parameter.Name] = parameter.Values.FirstOrDefault();
            }
        }

        public void RenderToFile(string path)
        {
            StringBuilder html = new StringBuilder("<html><body>\n");
            if (m_Definition != null)
            {
                RenderReport(m_Definition, DataSources, m_Parameters, html);
            }
            html.Append("</body></html>\n");
            File.WriteAllText(path, html.ToString());
        }

        private void RenderReport(XElement report, IEnumerable<ReportDataSource> dataSources, IDictionary<string, string> parameters, StringBuilder html)
        {
            Dictionary<string, XElement> dataSets = Children(report, "DataSets").SelectMany(d => Children(d, "DataSet"))
                .ToDictionary(d => (string)d.Attribute("Name"));
            XElement body = Children(report, "Body").FirstOrDefault();
            if (body != null)
            {
                RenderItems(Children(body, "ReportItems").FirstOrDefault(), new Scope(dataSets, dataSources, parameters, null, null), html);
            }
        }

        private void RenderItems(XElement reportItems, Scope scope, StringBuilder html)
        {
            if (reportItems == null)
            {
                return;
            }
            foreach (XElement item in reportItems.Elements())
            {
                switch (item.Name.LocalName)
                {
                    case "Textbox":
                        html.Append("<p>").Append(Encode(scope.Evaluate(ChildValue(item, "Value")))).Append("</p>\n");
                        break;
                    case "Table":
                        RenderTable(item, scope, html);
                        break;
                    case "List":
                        foreach (object row in scope.Rows(ChildValue(item, "DataSetName")))
                        {
                            RenderItems(Children(item, "ReportItems").FirstOrDefault(), scope.WithRow(ChildValue(item, "DataSetName"), row), html);
                        }
                        break;
                    case "Subreport":
                        RenderSubreport(item, scope, html);
                        break;
                }
            }
        }

        private void RenderTable(XElement table, Scope scope, StringBuilder html)
        {
            string dataSetName = ChildValue(table, "DataSetName");
            List<object> rows = scope.Rows(dataSetName).ToList();
            html.Append("<table border=\"1\">\n");
            foreach (XElement row in Children(table, "Header").SelectMany(TableRows))
            {
                RenderRow(row, scope, "th", html);
            }
            foreach (object dataRow in rows)
            {
                foreach (XElement row in Children(table, "Details").SelectMany(TableRows))
                {
                    RenderRow(row, scope.WithRow(dataSetName, dataRow), "td", html);
                }
            }
            html.Append("</table>\n");
            if (rows.Count == 0 && ChildValue(table, "NoRows") != null)
            {
                html.Append("<p>").Append(Encode(ChildValue(table, "NoRows"))).Append("</p>\n");
            }
        }

        private void RenderRow(XElement row, Scope scope, string cellTag, StringBuilder html)
        {
            html.Append("<tr>");
            foreach (XElement cell in Children(row, "TableCells").SelectMany(c => Children(c, "TableCell")))
            {
                StringBuilder cellHtml = new StringBuilder();
                RenderItems(Children(cell, "ReportItems").FirstOrDefault(), scope, cellHtml);
                html.Append('<').Append(cellTag).Append('>').Append(cellHtml.ToString().Replace("<p>", string.Empty).Replace("</p>\n", " ").Trim())
                    .Append("</").Append(cellTag).Append('>');
            }
            html.Append("</tr>\n");
        }

        private void RenderSubreport(XElement subreport, Scope scope, StringBuilder html)
        {
            string name = ChildValue(subreport, "ReportName");
            XElement definition;
            if (name == null || !m_Subreports.TryGetValue(name, out definition))
            {
                return;
            }
            List<ReportParameterInfo> parameters = Children(subreport, "Parameters").SelectMany(p => Children(p, "Parameter"))
                .Select(p => new ReportParameterInfo((string)p.Attribute("Name"), new List<string> { scope.Evaluate(ChildValue(p, "Value")) }))
                .ToList();
            SubreportProcessingEventArgs args = new SubreportProcessingEventArgs(name, parameters);
            SubreportProcessing?.Invoke(this, args);
            RenderReport(definition, args.DataSources, parameters.ToDictionary(p => p.Name, p => p.Values[0]), html);
        }

        private static IEnumerable<XElement> TableRows(XElement section)
        {
            return Children(section, "TableRows").SelectMany(r => Children(r, "TableRow"));
        }

        private static IEnumerable<XElement> Children(XElement element, string localName)
        {
            return element.Elements().Where(e => e.Name.LocalName == localName);
        }

        private static string ChildValue(XElement element, string localName)
        {
            XElement child = Children(element, localName).FirstOrDefault();
            return child == null ? null : child.Value;
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        /// <summary>The data sets, data sources, parameters and the current row of one data set.</summary>
        private class Scope
        {
            private readonly Dictionary<string, XElement> m_DataSets;
            private readonly IEnumerable<ReportDataSource> m_DataSources;
            private readonly string m_RowDataSet;
            private readonly object m_Row;
            private readonly IDictionary<string, string> m_Parameters;

            public Scope(Dictionary<string, XElement> dataSets, IEnumerable<ReportDataSource> dataSources, IDictionary<string, string> parameters, string rowDataSet, object row)
            {
                m_DataSets = dataSets;
                m_DataSources = dataSources;
                m_Parameters = parameters;
                m_RowDataSet = rowDataSet;
                m_Row = row;
            }

            public Scope WithRow(string dataSetName, object row)
            {
                return new Scope(m_DataSets, m_DataSources, m_Parameters, DataSetName(dataSetName), row);
            }

            /// <summary>A table or list without a data set name uses the definition's only data set.</summary>
            private string DataSetName(string name)
            {
                return name ?? m_DataSets.Keys.FirstOrDefault();
            }

            public IEnumerable<object> Rows(string dataSetName)
            {
                string name = DataSetName(dataSetName);
                ReportDataSource source = m_DataSources.LastOrDefault(s => s.Name == name);
                object value = source == null ? null : source.Value;
                if (value is DataTable)
                {
                    return ((DataTable)value).Rows.Cast<object>();
                }
                if (value is IEnumerable && !(value is string))
                {
                    return ((IEnumerable)value).Cast<object>();
                }
                return value == null ? Enumerable.Empty<object>() : new[] { value };
            }

            public string Evaluate(string expression)
            {
                if (expression == null || !expression.StartsWith("="))
                {
                    return expression;
                }
                string body = expression.Substring(1).Trim();
                if (body.StartsWith("Fields!") && body.EndsWith(".Value"))
                {
                    return Field(body.Substring(7, body.Length - 13));
                }
                string value;
                if (body.StartsWith("Parameters!") && body.EndsWith(".Value") && m_Parameters.TryGetValue(body.Substring(11, body.Length - 17), out value))
                {
                    return value;
                }
                return body;
            }

            private string Field(string fieldName)
            {
                string dataField = fieldName;
                XElement dataSet;
                if (m_RowDataSet != null && m_DataSets.TryGetValue(m_RowDataSet, out dataSet))
                {
                    XElement field = Children(dataSet, "Fields").SelectMany(f => Children(f, "Field"))
                        .FirstOrDefault(f => (string)f.Attribute("Name") == fieldName);
                    dataField = field == null ? fieldName : ChildValue(field, "DataField") ?? fieldName;
                }
                DataRow row = m_Row as DataRow;
                if (row != null)
                {
                    return row.Table.Columns.Contains(dataField) ? Convert.ToString(row[dataField]) : string.Empty;
                }
                System.Reflection.PropertyInfo property = m_Row == null ? null : m_Row.GetType().GetProperty(dataField);
                return property == null ? string.Empty : Convert.ToString(property.GetValue(m_Row, null));
            }
        }
    }
}
